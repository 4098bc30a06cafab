using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.String;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Parameters
{
    /// <summary>
    ///     A specific manufacturing date parameter for HOG sensors that extends the capabilities of the base string parameter.
    /// </summary>
    public class ManufacturingDateParameter : StringParameterDecoratorBase, IManufacturingDateParameter
    {
        /// <inheritdoc cref="ManufacturingDateParameter" />
        public ManufacturingDateParameter(StringParameter parameter)
            : base(parameter)
        {
        }

        /// <summary>
        ///     Gets a builder to create new <see cref="ManufacturingDateParameter"/> instances.
        /// </summary>
        /// <returns>
        ///     A builder to create new <see cref="ManufacturingDateParameter"/> instances.
        /// </returns>
        public static IDeviceParameterBuilder GetBuilder()
        {
            // This is a string parameter with no unit or number format, so the date is kept as the
            // device text. It is identified by the plain id "MANUFACTURING_DATE", which has no
            // SDL_DID_ prefix, unlike the other parameters here.
            return new StringParameterBuilder<ManufacturingDateParameter>().WithVariableId("MANUFACTURING_DATE").WithTitle("Manufacturing date");
        }
    }
}
