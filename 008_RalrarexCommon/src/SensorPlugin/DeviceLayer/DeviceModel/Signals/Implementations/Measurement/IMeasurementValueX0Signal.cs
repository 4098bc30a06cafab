using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement;

/// <summary>
/// Device model key and typed access for <see cref="MeasurementValueX0Signal"/>.
/// </summary>
public interface IMeasurementValueX0Signal : INumericSignal
{
}
