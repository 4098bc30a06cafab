using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.String;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Parameters
{
    // -1889	0x2261	1	SENSOR_DESCRIPTOR_PAR	Sensor descriptor	s2		--			
    // 
    // Refer to the Set String Commands section of the reference manual for a description of the sensor descriptor parameter.
    public class DescriptorParameter : StringParameterDecoratorBase
    {
        public DescriptorParameter(StringParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Holds the raw descriptor string read from the device. It is shown to the user
            // through DescriptorCalculatedParameter.
            return new StringParameterBuilder<DescriptorParameter>()
                .WithVariableId("Descriptor")
                .WithTitle("Descriptor");
        }
    }
}
