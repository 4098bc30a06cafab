using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.String;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.ModuleConfiguration;

/// <summary>
/// The text that identifies an IO module (a hub), shown and edited in its general settings
/// (V_ModuleIdentification; no part names its variable, so the id is this build's, after the
/// parameter's name).
/// </summary>
public class ModuleIdentificationParameter(StringParameter parameter) : StringParameterDecoratorBase(parameter), IModuleIdentificationParameter
{
    public static IDeviceParameterBuilder GetBuilder()
    {
        return new StringParameterBuilder<ModuleIdentificationParameter>
        {
            Id = "V_ModuleIdentification", Title = "Module identification"
        };
    }
}
