using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.String;

namespace Ralrarex.Common.Flex.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Interfaces
{
    /// <summary>
    /// The type number of the sensor.
    /// </summary>
    public interface ITypeNumberParameter : IStringParameter
    {
    }
}
