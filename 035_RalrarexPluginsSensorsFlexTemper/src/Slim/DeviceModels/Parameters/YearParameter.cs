/*
 * Exposes the device variable ProductionYear as a long parameter, with no title or extra behaviour
 * beyond the base decorator.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using JetBrains.Annotations;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels.Parameters;

[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
public class YearParameter : LongParameterDecoratorBase
{
    public YearParameter([NotNull] LongParameter parameter)
        : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        // Only the variable id is configured; the value is passed through as stored.
        return new LongParameterBuilder<YearParameter>()
              .WithVariableId("ProductionYear");
    }
}
