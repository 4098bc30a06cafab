/*
 * Exposes the device variable ZoomMin as a long parameter. ZoomMinCalculatedParameter writes its
 * calculated value into this parameter.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using JetBrains.Annotations;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels.Parameters;

[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
public class ZoomMinParameter : LongParameterDecoratorBase
{
    public ZoomMinParameter([NotNull] LongParameter parameter)
        : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        // Only the variable id is configured, with no title or states.
        return new LongParameterBuilder<ZoomMinParameter>()
              .WithVariableId("ZoomMin");
    }
}
