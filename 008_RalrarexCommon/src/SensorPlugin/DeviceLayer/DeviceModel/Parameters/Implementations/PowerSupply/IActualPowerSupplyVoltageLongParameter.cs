using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.PowerSupply;

/// <summary>
/// Device model key of the actual power supply voltage as a long (a sensor plugin attaches it with its variable).
/// </summary>
public interface IActualPowerSupplyVoltageLongParameter : ILongParameter
{
}
