using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.Flex.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Interfaces
{
    /// <summary>
    /// The type of the sensor connected to the transmitter.
    /// </summary>
    public interface ISensorTypeParameter : ILongParameter
    {
    }
}
