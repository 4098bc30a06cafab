using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Builder;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Extensions;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.PowerSupply;

/// <summary>
/// Device model key and typed access for <see cref="PowerSupplyResettableMinVoltageParameter"/>.
/// </summary>
public interface IPowerSupplyResettableMinVoltageParameter : IFloatParameter
{
}
