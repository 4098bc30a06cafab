/*
 * Exposes the device variable ZoomMax as a long parameter. ZoomMaxCalculatedParameter writes its
 * calculated value into this parameter.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using JetBrains.Annotations;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels.Parameters;

[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
public class ZoomMaxParameter : LongParameterDecoratorBase
{
    public ZoomMaxParameter([NotNull] LongParameter parameter)
        : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        // Only the variable id is configured, with no title or states.
        return new LongParameterBuilder<ZoomMaxParameter>()
              .WithVariableId("ZoomMax");
    }
}
