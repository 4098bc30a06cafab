/*
 * Wraps the firmware version as a plain string parameter with the variable id "FirmwareVersion"
 * and the title "Firmware version". Apart from the builder, the class only passes the
 * StringParameter to its base decorator.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PBMX.Parameters;

public class FirmwareVersionParameter: Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.String.StringParameterDecoratorBase
{
    public FirmwareVersionParameter(Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.String.StringParameter parameter) : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        return new StringParameterBuilder<FirmwareVersionParameter>()
            .WithVariableId("FirmwareVersion")
            .WithTitle("Firmware version");
    }
}
