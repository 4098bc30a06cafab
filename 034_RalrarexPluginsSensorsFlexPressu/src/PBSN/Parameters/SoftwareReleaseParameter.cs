/*
 * Wraps the string variable with id ProductId under the title Software release, so the software
 * release shown in the identification group is read from that variable.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.String;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PBSN.Parameters;

public class SoftwareReleaseParameter : StringParameterDecoratorBase
{
    public SoftwareReleaseParameter(StringParameter parameter) : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        // The variable id and the title are independent strings, so changing the title does not
        // change which variable is read.
        return new StringParameterBuilder<SoftwareReleaseParameter>().WithVariableId("ProductId")
            .WithTitle("Software release");
    }
}
