/*
 * Lets a string device parameter bound to the variable id "TypeNumber" be used as a
 * TypeNumberParameter by wrapping an existing StringParameter. It also supplies a builder
 * preconfigured for that variable.
 */
using Ralrarex.Common.Flex.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Interfaces;

namespace Ralrarex.Common.Flex.SensorPlugin.DeviceLayer.DeviceModel.Parameters
{
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.String;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

    public class TypeNumberParameter : StringParameterDecoratorBase, ITypeNumberParameter
    {
        /// <inheritdoc />
        public TypeNumberParameter(StringParameter parameter) : base(parameter) { }

        /// <summary>
        /// Returns a new builder on each call, typed on this class. Its variable id "TypeNumber"
        /// has no space, unlike the title "Type number", so code that looks up the variable must
        /// use the id, not the title.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
        {
            return new StringParameterBuilder<TypeNumberParameter>()
                .WithVariableId("TypeNumber")
                .WithTitle("Type number");
        }
    }
}
