using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.PowerSupply;

/// <summary>
/// Device model key and typed access for the actual power supply voltage.
/// </summary>
public interface IActualPowerSupplyVoltageParameter : IFloatParameter
{
}
