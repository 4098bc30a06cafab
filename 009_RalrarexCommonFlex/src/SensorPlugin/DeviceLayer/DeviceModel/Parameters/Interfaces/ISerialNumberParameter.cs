using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.Flex.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Interfaces
{
    /// <summary>
    /// The serial number stored in the sensor.
    /// </summary>
    public interface ISerialNumberParameter : ILongParameter
    {
    }
}
