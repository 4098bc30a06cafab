/*
 * Turns the raw descriptor into a string for display, with DescriptorParameter as its single
 * source. The packed-ASCII base class does the conversion, and the builder ties this parameter to
 * that source by type.
 */
using Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Parameters.Base;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.String;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Parameters
{
    public class DescriptorCalculatedParameter : PackedAsciiStringCalculatedParameterBase<DescriptorParameter>
    {
        /// <summary>
        /// The constructor passes 1 and null to the packed-ASCII base unchanged, and this class
        /// adds no logic of its own.
        /// </summary>
        public DescriptorCalculatedParameter(CalculatedStringParameter parameter) : base(parameter, 1, null)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // WithSourceParameter names DescriptorParameter as the input the calculated value is
            // taken from.
            return new CalculatedStringParameterBuilder<DescriptorCalculatedParameter>()
                .WithSourceParameter<DescriptorParameter>()
                .WithTitle("Descriptor");
        }
    }
}
