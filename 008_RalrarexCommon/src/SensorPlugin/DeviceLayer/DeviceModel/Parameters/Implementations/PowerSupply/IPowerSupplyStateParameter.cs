using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.PowerSupply;

/// <summary>
/// Device model key and typed access for <see cref="PowerSupplyStateParameter"/>.
/// </summary>
public interface IPowerSupplyStateParameter : ILongParameter
{
}
