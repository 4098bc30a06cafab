using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Parameters.Interfaces;

/// <summary>
/// Whether the transmitter detects a broken RTD wire.
/// </summary>
public interface IRtdEnableWireBreakParameter : IBooleanParameter
{
}
