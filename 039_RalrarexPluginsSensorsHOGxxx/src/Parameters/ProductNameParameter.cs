/*
 * Wraps a string parameter as the product name through the string decorator base, and offers a
 * static builder template that holds only its variable id and title.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.String;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Parameters;

/// <inheritdoc cref="IProductNameParameter" />
public class ProductNameParameter : StringParameterDecoratorBase, IProductNameParameter
{
    /// <inheritdoc />
    public ProductNameParameter(StringParameter parameter) : base(parameter)
    {
    }

    /// <summary>
    /// Gets a template of <see cref="IProductNameParameter"/> with default values.
    /// </summary>
    /// <returns />
    public static IDeviceParameterBuilder GetBuilder()
    {
        // The builder is typed on this class, and each call builds a new template with no unit and
        // no limits.
        return new StringParameterBuilder<ProductNameParameter>()
            .WithVariableId("PRODUCT_NAME")
            .WithTitle("Product name");
    }
}
