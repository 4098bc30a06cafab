/*
 * Pauses and resumes cyclic measurement on a device measurement service, remembering whether
 * measurement was on. StopCyclicUpdate has to come before RestoreCyclicUpdate; otherwise restore
 * writes the field's default of false.
 */
using System.Threading;
using System.Threading.Tasks;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels
{
    public class SuspendMeasurementHandler
    {
        private readonly DeviceMeasurementService _measurementService;
        private bool _wasMeasurementEnabled;

        public SuspendMeasurementHandler(DeviceMeasurementService measurementService)
        {
            _measurementService = measurementService;
        }

        public Task RestoreCyclicUpdate(CancellationToken cancellationToken)
        {
            _measurementService.MeasurementEnabled = _wasMeasurementEnabled;
            return Task.CompletedTask;
        }

        public Task StopCyclicUpdate(CancellationToken cancellationToken)
        {
            // Saves the current state before disabling, then returns a task that completes once
            // the running measurement has finished.
            _wasMeasurementEnabled = _measurementService.MeasurementEnabled;
            _measurementService.MeasurementEnabled = false;

            return _measurementService.WaitForMeasurementFinished(cancellationToken);
        }
    }
}
