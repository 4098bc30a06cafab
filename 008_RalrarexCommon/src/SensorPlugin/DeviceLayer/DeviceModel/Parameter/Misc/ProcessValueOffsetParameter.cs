/*
 * Long parameter for the offset stored at sub-index 3 of "V_TaringSettings", expressed in parts
 * per thousand. The sensitivity enable switch occupies sub-index 1 of the same variable.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.ProcessValue
{
    public class ProcessValueOffsetParameter : LongParameterDecoratorBase, IProcessValueOffsetParameter
    {
        public ProcessValueOffsetParameter(LongParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Sets no update interval, so, unlike the process value, no refresh rate is fixed
            // here.
            return new LongParameterBuilder<ProcessValueOffsetParameter>
            {
                Id = "V_TaringSettings",
                SubIndex = 3,
                Title = "Offset",
                Unit = Unit.PartsPerThousand
            };
        }
    }
}
