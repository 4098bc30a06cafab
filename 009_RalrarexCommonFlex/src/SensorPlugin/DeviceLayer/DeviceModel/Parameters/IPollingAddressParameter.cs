using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.Flex.SensorPlugin.DeviceLayer.DeviceModel.Parameters
{
    /// <summary>
    /// The HART polling address of the sensor.
    /// </summary>
    public interface IPollingAddressParameter : ILongParameter
    {
    }
}
