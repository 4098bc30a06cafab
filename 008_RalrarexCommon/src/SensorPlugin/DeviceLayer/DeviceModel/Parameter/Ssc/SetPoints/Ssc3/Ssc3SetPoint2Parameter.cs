/*
 * Wraps a long device parameter as SSC3's second switch point, read from sub-index 2 of
 * "V_SSC3_Setpoints". Through SscSetPointParameterBase it can be handled as an
 * ISscSetPointParameter.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc.SetPoints;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc3.SetPoints
{
    public class Ssc3SetPoint2Parameter : SscSetPointParameterBase, ISsc3SetPoint2Parameter
    {
        public Ssc3SetPoint2Parameter(LongParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Only the sub-index, 2 instead of 1, and the title distinguish this builder from
            // Ssc3SetPoint1Parameter's. Both use the same variable id and the integer number
            // format.
            return new LongParameterBuilder<Ssc3SetPoint2Parameter>()
                .WithTitle("Switch point 2")
                .WithVariableId("V_SSC3_Setpoints")
                .WithSubIndex(2)
                .WithNumberFormat(NumberFormat.Integer);
        }
    }
}
