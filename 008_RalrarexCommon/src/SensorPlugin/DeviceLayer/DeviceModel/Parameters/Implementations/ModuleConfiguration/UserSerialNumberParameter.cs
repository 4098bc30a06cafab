using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.String;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.ModuleConfiguration;

/// <summary>
/// The serial number a user gives an IO module (a hub), shown and edited in its general settings
/// (V_UserSerialNumber; no part names its variable, so the id is this build's, after the
/// parameter's name).
/// </summary>
public class UserSerialNumberParameter(StringParameter parameter) : StringParameterDecoratorBase(parameter), IUserSerialNumberParameter
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new StringParameterBuilder<UserSerialNumberParameter>
        {
            Id = "V_UserSerialNumber", Title = "User serial number"
        };
    }
}
