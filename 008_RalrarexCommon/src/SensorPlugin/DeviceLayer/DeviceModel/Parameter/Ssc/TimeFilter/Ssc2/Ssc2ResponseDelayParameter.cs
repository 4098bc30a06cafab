/*
 * Describes the Ssc2 response delay value in milliseconds as a long device parameter, and supplies
 * a static builder factory.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc.TimeFilter;


namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.ResponseDelay
{
    public class Ssc2ResponseDelayParameter : SscResponseDelayParameterBase, ISsc2ResponseDelayParameter
    {
        public Ssc2ResponseDelayParameter(LongParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Uses V_SSC_ResponseDelay at sub-index 12. The Ssc3 response delay shares this
            // variable at sub-index 22, so the sub-index alone separates the two.
            return new LongParameterBuilder<Ssc2ResponseDelayParameter>()
                .WithVariableId("V_SSC_ResponseDelay")
                .WithSubIndex(12)
                .WithTitle("Response delay")
                .WithUnit(Unit.Millisecond);
        }
    }
}
