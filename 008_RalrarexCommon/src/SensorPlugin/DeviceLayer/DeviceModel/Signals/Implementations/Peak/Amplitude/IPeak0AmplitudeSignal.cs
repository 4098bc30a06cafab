using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Builders;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Peak.Amplitude;

/// <summary>
/// Device model key and typed access for <see cref="Peak0AmplitudeSignal"/>.
/// </summary>
public interface IPeak0AmplitudeSignal : INumericSignal
{
}
