/*
 * Presents a measurement service's enabled flag as a toggle switch value, reading and writing the
 * service directly and relaying its mode-change event as ValueChanged until disposed.
 */
using System;
using static Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents.DeviceGroupTextAndToggleSwitchViewModel;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels
{
    public class MeasurementServiceToggleSwitchAdapter : IToggleSwitchAdapter, IDisposable
    {
        private readonly DeviceMeasurementService _measurementService;

        public MeasurementServiceToggleSwitchAdapter(DeviceMeasurementService measurementService)
        {
            _measurementService = measurementService;
            // The service now references this adapter until Dispose removes the handler.
            _measurementService.MeasurementModeChanged += MeasurementService_MeasurementModeChanged;
        }

        public event EventHandler ValueChanged;
        public bool Value
        {
            // No copy is cached, so reads always reflect the service's current state.
            get => _measurementService.MeasurementEnabled;
            set => _measurementService.MeasurementEnabled = value;
        }

        public void Dispose()
        {
            _measurementService.MeasurementModeChanged -= MeasurementService_MeasurementModeChanged;
        }

        private void MeasurementService_MeasurementModeChanged(object sender, EventArgs e)
        {
            // Reports the adapter as sender and drops the service's event arguments.
            ValueChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
