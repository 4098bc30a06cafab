/*
 * Wraps a long device parameter as SSC3's first switch point, read from sub-index 1 of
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
    public class Ssc3SetPoint1Parameter : SscSetPointParameterBase, ISsc3SetPoint1Parameter
    {
        public Ssc3SetPoint1Parameter(LongParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Title is set before the variable id here, while other builders in this set start
            // with the id. Each call sets a separate property of the builder.
            return new LongParameterBuilder<Ssc3SetPoint1Parameter>()
                .WithTitle("Switch point 1")
                .WithVariableId("V_SSC3_Setpoints")
                .WithSubIndex(1)
                .WithNumberFormat(NumberFormat.Integer);
        }
    }
}
