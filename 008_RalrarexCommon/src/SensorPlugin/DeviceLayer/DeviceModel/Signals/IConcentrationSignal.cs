using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Builder;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;

/// <summary>
/// Device model key and typed access for <see cref="ConcentrationSignal"/>.
/// </summary>
public interface IConcentrationSignal : INumericSignal
{
}
