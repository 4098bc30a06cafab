/*
 * Declares a long parameter bound to the device variable "TminUser" with no title or states.
 * UserLrvParameter reads it as the raw source of the LRV and writes converted values back into it.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels.Parameters;

public class TMinParameter : LongParameterDecoratorBase
{
    public TMinParameter(LongParameter parameter) : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
        => new LongParameterBuilder<TMinParameter>()
            .WithVariableId("TminUser");
}
