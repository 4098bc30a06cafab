/*
 * Exposes the sampling time as a plain long parameter from V_OperationMode at sub-index 4.
 * GetBuilder configures the builder, and the constructor wraps the built long parameter in the
 * decorator base.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.OperationMode
{
    public class SamplingTimeParameter : LongParameterDecoratorBase, ISamplingTimeParameter
    {
        public SamplingTimeParameter(LongParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // No unit is set, so the number carries no time unit here. Sub-indices 1 and 3 of the
            // same variable hold the precision filter and the sampling mode.
            var builder = new LongParameterBuilder<SamplingTimeParameter>
                {
                    Id = "V_OperationMode",
                    SubIndex = 4,
                    Title = "Sampling time",
                }
                ;
            return builder;
        }
    }
}
