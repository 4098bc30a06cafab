using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PBSN.Parameters;

public class SelectableFunctionParameter : LongParameterDecoratorBase
{
    public SelectableFunctionParameter(LongParameter parameter) : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        // Unlike several builders in this document, it sets no unit-providing parameter.
        return new LongParameterBuilder<SelectableFunctionParameter>()
            .WithVariableId("SAA (Selectable functions)")
            .WithTitle("SAA");
    }
}
