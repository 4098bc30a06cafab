using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Boolean;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.ConfigBus.Parameters.Interfaces;

/// <summary>
/// Whether the transmitter is compensating its wires' resistance.
/// </summary>
public interface IWireCompensationOngoingParameter : IBooleanParameter
{
}
