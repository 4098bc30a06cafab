using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Linearisation;

/// <summary>
/// Switches the device's linearisation table on or off.
/// </summary>
public interface ILinearizationTableEnableParameter : IBooleanParameter
{
}
