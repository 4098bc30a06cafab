/*
 * Declares the identification device value as a plain string parameter under the variable id
 * "Identification", with no unit and no calculation attached.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.String;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PBSN.Parameters;

public class IdentificationParameter : StringParameterDecoratorBase
{
    public IdentificationParameter(StringParameter parameter) : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        return new StringParameterBuilder<IdentificationParameter>()
            .WithVariableId("Identification")
            .WithTitle("Identification");
    }
}
