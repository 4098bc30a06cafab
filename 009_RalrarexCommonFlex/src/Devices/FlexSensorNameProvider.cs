/*
 * Connects a flex sensor's "ApplicationTag" string variable to the name provider base. The
 * constructor subscribes to the sensor's disposing event, hooks the tag variable's change event
 * and lets the base initialize the tag. On disposal both subscriptions are removed and the base
 * dispose event is raised.
 */
using System;
using Ralrarex.Common.Devices;
using System.Linq;
using Ralrarex.Common.Devices.Variables;

namespace Ralrarex.Common.Flex.Devices
{
    public class FlexSensorNameProvider : SensorNameProviderBase
    {
        public FlexSensorNameProvider(IFlexSensor sensor) : base(sensor)
        {
            _sensor.SensorDisposingEvent += Sensor_SensorDisposingEvent;

            InitializeApplicationSpecificTagVariable();
        }

        protected override void Sensor_SensorDisposingEvent(object sender, EventArgs e)
        {
            if (_applicationSpecificTagVariable != null)
            {
                _applicationSpecificTagVariable.ValueChanged -= ApplicationSpecificTagVariable_ValueChanged;
            }

            _sensor.SensorDisposingEvent -= Sensor_SensorDisposingEvent;
            base.InvokeDisposeEvent();
        }

        protected void InitializeApplicationSpecificTagVariable()
        {
            // After the tag variable has been found once, later calls return at once. If it was
            // never found, each call searches again.
            lock (_lockObject)
            {
                if (_applicationSpecificTagVariable != null)
                {
                    // Already initialized
                    return;
                }

                // A variable with this Id that is not ISensorVariable<string> makes the cast throw
                // InvalidCastException. A missing variable leaves the field null, and no handler
                // is attached.
                _applicationSpecificTagVariable = (ISensorVariable<string>)_sensor.Variables
                    .FirstOrDefault(x => x.Id.Equals("ApplicationTag"));

                if (_applicationSpecificTagVariable != null)
                {
                    _applicationSpecificTagVariable.ValueChanged += ApplicationSpecificTagVariable_ValueChanged;
                }

                InitializeApplicationSpecificTag();
            }
        }
    }
}
