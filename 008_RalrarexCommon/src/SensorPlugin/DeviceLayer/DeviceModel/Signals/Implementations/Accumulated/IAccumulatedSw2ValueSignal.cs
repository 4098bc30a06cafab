using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Builder;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Extensions;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Accumulated;

/// <summary>
/// Device model key and typed access for <see cref="AccumulatedSw2ValueSignal"/>.
/// </summary>
public interface IAccumulatedSw2ValueSignal : INumericSignal
{
}
