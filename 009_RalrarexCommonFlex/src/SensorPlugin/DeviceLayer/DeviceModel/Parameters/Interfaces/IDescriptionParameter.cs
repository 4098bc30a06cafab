using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.String;

namespace Ralrarex.Common.Flex.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Interfaces
{
    /// <summary>
    /// The description text stored in the sensor.
    /// </summary>
    public interface IDescriptionParameter : IStringParameter
    {
    }
}
