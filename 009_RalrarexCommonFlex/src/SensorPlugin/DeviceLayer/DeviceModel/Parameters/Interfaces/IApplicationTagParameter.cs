using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.String;

namespace Ralrarex.Common.Flex.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Interfaces
{
    /// <summary>
    /// The application tag the user gives the sensor.
    /// </summary>
    public interface IApplicationTagParameter : IStringParameter
    {
    }
}
