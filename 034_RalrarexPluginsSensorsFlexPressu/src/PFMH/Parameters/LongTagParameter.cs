/*
 * Wraps the raw string device variable "Long Tag" and builds it with the title "Long tag".
 * LongTagCalculatedParameter reads and writes this value with trailing NUL characters stripped.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.String;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Parameters
{
    public class LongTagParameter : StringParameterDecoratorBase
    {
        public LongTagParameter(StringParameter parameter) : base(parameter)
        {
        }

        public static new IDeviceParameterBuilder GetBuilder()
        {
            return new StringParameterBuilder<LongTagParameter>().WithVariableId("Long Tag").WithTitle("Long tag");
        }
    }
}
