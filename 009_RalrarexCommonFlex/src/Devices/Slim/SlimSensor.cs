/*
 * A Flex sensor for Slim devices that runs measurements only while measurement mode is on, and
 * lets callers await the end of a running measurement. Enabling the mode arms a one-time setup
 * callback, which runs before the next measurement. _measurementFinishedEvent is non-null only
 * while a measurement runs, and it serves both as the busy flag and as the thing callers wait on.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Flex.Protocol.DataLink.Slim;
using Nito.AsyncEx;
using System;
using System.Threading;
using Ralrarex.Common.Flex.Devices;

namespace Ralrarex.Common.Flex.Devices.Slim
{
    public class SlimSensor : FlexSensor
    {
        private readonly Action<SlimSensor> _measurementSetup;
        private AsyncManualResetEvent _measurementFinishedEvent;
        private bool _prepareMeasurement;

        public SlimSensor(ISlimProtocol 
            slimProtocol, 
            FlexDescription flexDescription, 
            DeviceInfo deviceInfo, 
            List<ISensorVariable> variables, 
            Func<Task> doPowerCycle,
            INotifyingVariableChangeObserver variableChangeObserver, 
            Action<SlimSensor> measurementSetup)
            : base(flexDescription, deviceInfo, variables, doPowerCycle, variableChangeObserver)
        {
            _measurementSetup = measurementSetup;
            SlimProtocol = slimProtocol;
        }

        public event EventHandler MeasurementModeChanged;

        public ISlimProtocol SlimProtocol { get; }

        public bool MeasurementModeEnabled { get; private set; }

        /// <summary>
        /// A call is ignored when the mode is off or a measurement is already running.
        /// </summary>
        public override void PerformMeasurement(ISensorVariable measurementVariable)
        {
            if (!MeasurementModeEnabled || _measurementFinishedEvent != null)
            {
                return;
            }
            StartSingleMeasurement();
        }

        /// <summary>
        /// The event is created first so that waiters see a running measurement. The finally block
        /// releases and clears it even when the measurement throws. This method does not check the
        /// mode itself, and the cast throws if "Measurement" is not an IUIntegerSensorVariable.
        /// </summary>
        public void StartSingleMeasurement()
        {
            _measurementFinishedEvent = new AsyncManualResetEvent();
            try
            {
                var measurementVariable = (IUIntegerSensorVariable)Variables.FirstOrDefault(x => x.Id.Equals("Measurement"));

                if (_prepareMeasurement)
                {
                    _measurementSetup(this);
                    _prepareMeasurement = false;
                }
                base.PerformMeasurement(measurementVariable);
            }
            finally
            {
                _measurementFinishedEvent.Set();
                _measurementFinishedEvent = null;
            }
        }

        /// <summary>
        /// With no measurement running, this returns an already completed task.
        /// </summary>
        public Task WaitForMeasurementFinished(CancellationToken cancellationToken)
        {
            return _measurementFinishedEvent?.WaitAsync(cancellationToken) ?? Task.CompletedTask;
        }

        /// <summary>
        /// The event fires on every call, even when the value is unchanged. Each enable re-arms the
        /// setup callback.
        /// </summary>
        public void SetMeasurementMode(bool value)
        {
            MeasurementModeEnabled = value;
            MeasurementModeChanged?.Invoke(this, EventArgs.Empty);
            if (value)
                _prepareMeasurement = true;
        }
    }
}
