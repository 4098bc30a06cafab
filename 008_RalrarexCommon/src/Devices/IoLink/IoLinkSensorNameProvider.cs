/*
 * Keeps a sensor's name provider bound to its application-specific tag variable, which can exist
 * only once an IODD is set. The variable is bound at construction if an IODD is already present,
 * or later when the sensor reports HasIodd as true. When the sensor is disposing, everything is
 * unbound before disposal is passed on.
 */
using System;
using System.ComponentModel;
using Ralrarex.Common.Devices.Variables;

namespace Ralrarex.Common.Devices.IoLink
{
    public class IoLinkSensorNameProvider : SensorNameProviderBase
    {
        public IoLinkSensorNameProvider(IIoLinkSensor sensor) : base(sensor)
        {
            _sensor.PropertyChanged += Sensor_PropertyChanged;

            if (((IIoLinkSensor)_sensor).HasIodd)
            {
                InitializeApplicationSpecificTagVariable();
            }
        }

        /// <summary>
        /// Detaches from the tag variable, if bound, and from the sensor's events, and only then
        /// raises its own dispose event.
        /// </summary>
        protected override void Sensor_SensorDisposingEvent(object sender, EventArgs e)
        {
            if (_applicationSpecificTagVariable != null)
            {
                _applicationSpecificTagVariable.ValueChanged -= ApplicationSpecificTagVariable_ValueChanged;
            }

            _sensor.SensorDisposingEvent -= Sensor_SensorDisposingEvent;
            _sensor.PropertyChanged -= Sensor_PropertyChanged;

            InvokeDisposeEvent();
        }

        /// <summary>
        /// Binds at most once, under the lock, because the constructor and property-change
        /// notifications can both call it. If the sensor has no such variable, nothing is bound and
        /// a later HasIodd change retries.
        /// </summary>
        protected void InitializeApplicationSpecificTagVariable()
        {
            lock (_lockObject)
            {
                if (_applicationSpecificTagVariable != null)
                {
                    return;
                }

                _applicationSpecificTagVariable = ((IIoLinkSensor)_sensor).GetPredefinedVariable<string>(PredefinedDeviceParameters.ApplicationSpecificTag);

                if (_applicationSpecificTagVariable == null)
                {
                    return;
                }

                _applicationSpecificTagVariable.ValueChanged += ApplicationSpecificTagVariable_ValueChanged;
                InitializeApplicationSpecificTag();
            }
        }

        private void Sensor_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Ignores HasIodd notifications that report the IODD being cleared.
            if (e.PropertyName == nameof(IIoLinkSensor.HasIodd) && ((IIoLinkSensor)_sensor).HasIodd)
            {
                InitializeApplicationSpecificTagVariable();
            }
        }
    }
}
