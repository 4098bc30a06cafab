using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Peak.Amplitude;

/// <summary>
/// Device model key and typed access for <see cref="Peak2AmplitudeSignal"/>.
/// </summary>
public interface IPeak2AmplitudeSignal : INumericSignal
{
}
