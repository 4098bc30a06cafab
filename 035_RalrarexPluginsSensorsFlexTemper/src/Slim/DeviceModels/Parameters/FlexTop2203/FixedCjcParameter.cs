/*
 * Exposes the device variable "Fixed CJC temperature" as a long parameter with the shorter title
 * "Fixed CJC temp.", adding no behaviour beyond the base decorator.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using JetBrains.Annotations;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels.Parameters.FlexTop2203;

[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
public class FixedCjcParameter : LongParameterDecoratorBase
{
    public FixedCjcParameter([NotNull] LongParameter parameter)
        : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        // The variable id contains spaces and is used exactly as written to find the device
        // variable.
        return new LongParameterBuilder<FixedCjcParameter>()
              .WithVariableId("Fixed CJC temperature")
              .WithTitle("Fixed CJC temp.");
    }
}
