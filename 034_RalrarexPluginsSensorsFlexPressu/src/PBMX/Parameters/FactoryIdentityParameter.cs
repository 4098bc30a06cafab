/*
 * Wraps a string parameter that is read under the variable id "Factory identity string" but shown
 * with the different title "Factory identity code". The constructor hands the StringParameter to
 * StringParameterDecoratorBase and adds no behaviour.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.String;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PBMX.Parameters;

public class FactoryIdentityParameter : StringParameterDecoratorBase
{
    public FactoryIdentityParameter(Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.String.StringParameter parameter) : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        return new StringParameterBuilder<FactoryIdentityParameter>()
            .WithVariableId("Factory identity string")
            .WithTitle("Factory identity code");
    }
}
