/*
 * Declares the product code as a plain string parameter read from variable id "ProductCode". The
 * decorator adds no behaviour, and the builder sets only the id and the title, with no limits or
 * format.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.String;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Parameters;

public class ProductCodeParameter: StringParameterDecoratorBase
{
    public ProductCodeParameter(StringParameter parameter) : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        return new StringParameterBuilder<ProductCodeParameter>()
            .WithVariableId("ProductCode")
            .WithTitle("Product code");
    }
}
