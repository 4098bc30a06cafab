/*
 * Describes the Ssc3 response delay value in milliseconds as a long device parameter, and supplies
 * a static factory for its builder.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc.TimeFilter;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc3.ResponseDelay
{
    public class Ssc3ResponseDelayParameter : SscResponseDelayParameterBase, ISsc3ResponseDelayParameter
    {
        public Ssc3ResponseDelayParameter(LongParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Uses V_SSC_ResponseDelay at sub-index 22, against 12 for Ssc2. The title "Response
            // delay" and the millisecond unit are the same as for Ssc2, so the sub-index is the
            // only difference.
            return new LongParameterBuilder<Ssc3ResponseDelayParameter>()
                .WithVariableId("V_SSC_ResponseDelay")
                .WithSubIndex(22)
                .WithTitle("Response delay")
                .WithUnit(Unit.Millisecond);
        }
    }
}
