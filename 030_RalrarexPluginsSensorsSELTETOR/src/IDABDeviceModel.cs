/*
 * Extends the device model contract with a change event for the evaluable measuring range and a
 * getter that returns that range as a minimum-maximum pair.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;

namespace Ralrarex.Plugins.Sensors.SELTETOR;

public interface IDABDeviceModel : IDeviceModel
{
    event EventHandler<EvaluableMeasuringRangeChangedEventArgs> EvaluableMeasuringRangeChanged;
    (double minimumMeasuringRange, double maximumMeasuringRange) GetActualEvaluableMeasurementRange();
}
