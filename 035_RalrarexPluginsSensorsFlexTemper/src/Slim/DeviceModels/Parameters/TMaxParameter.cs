/*
 * Declares a long parameter bound to the device variable "TmaxUser". Its builder sets no title,
 * format or states, so the variable id is all that sets it apart.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels.Parameters;

public class TMaxParameter : LongParameterDecoratorBase
{
    public TMaxParameter(LongParameter parameter) : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
        => new LongParameterBuilder<TMaxParameter>()
            .WithVariableId("TmaxUser");
}
