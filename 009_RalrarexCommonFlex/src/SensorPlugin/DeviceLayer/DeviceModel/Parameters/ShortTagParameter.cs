/*
 * Lets a string device parameter bound to the variable id "Tag" be used as a ShortTagParameter by
 * wrapping an existing StringParameter. It also supplies a builder preconfigured for that
 * variable.
 */
using Ralrarex.Common.Flex.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Interfaces;

namespace Ralrarex.Common.Flex.SensorPlugin.DeviceLayer.DeviceModel.Parameters
{
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.String;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

    public class ShortTagParameter : StringParameterDecoratorBase, IShortTagParameter
    {
        /// <inheritdoc />
        public ShortTagParameter(StringParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// Returns a new builder on each call, typed on this class, with the variable id and title
        /// both set to "Tag". Callers can chain further settings onto it.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
        {
            return new StringParameterBuilder<ShortTagParameter>()
                .WithVariableId("Tag")
                .WithTitle("Tag");
        }
    }
}
