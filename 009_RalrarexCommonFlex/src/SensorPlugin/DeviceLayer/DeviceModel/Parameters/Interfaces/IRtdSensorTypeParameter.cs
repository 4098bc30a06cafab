using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.Flex.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Interfaces
{
    /// <summary>
    /// The RTD curve of the sensor connected to the transmitter (its alpha value and material).
    /// </summary>
    public interface IRtdSensorTypeParameter : ILongParameter
    {
    }
}
