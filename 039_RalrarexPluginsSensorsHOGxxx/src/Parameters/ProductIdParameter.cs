/*
 * Wraps a long parameter as the product id by handing it to the long decorator base, and offers a
 * static builder template that names it by variable id and title.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Parameters;

/// <inheritdoc cref="IProductIdParameter" />
public class ProductIdParameter : LongParameterDecoratorBase, IProductIdParameter
{
    /// <inheritdoc />
    public ProductIdParameter(LongParameter parameter) : base(parameter)
    {
    }

    /// <summary>
    /// Gets a template of <see cref="IProductIdParameter"/> with default values.
    /// </summary>
    /// <returns />
    public static IDeviceParameterBuilder GetBuilder()
    {
        // Unlike the ranged parameters, this template sets no unit and no limits; each call yields
        // a fresh builder.
        return new LongParameterBuilder<ProductIdParameter>()
            .WithVariableId("PRODUCT_ID")
            .WithTitle("Product id");
    }
}
