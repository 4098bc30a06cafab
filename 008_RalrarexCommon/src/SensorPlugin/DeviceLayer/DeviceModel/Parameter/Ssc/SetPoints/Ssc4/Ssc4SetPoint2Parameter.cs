/*
 * Wraps a long device parameter as SSC4's second switch point, read from sub-index 2 of
 * "V_SSC4_Setpoints". The base class exposes it through ISscSetPointParameter.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc.SetPoints;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc4.SetPoints
{
    public class Ssc4SetPoint2Parameter : SscSetPointParameterBase, ISsc4SetPoint2Parameter
    {
        public Ssc4SetPoint2Parameter(LongParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // This builder matches Ssc4SetPoint1Parameter's except for sub-index 2 and the title
            // "Switch point 2".
            return new LongParameterBuilder<Ssc4SetPoint2Parameter>()
                .WithVariableId("V_SSC4_Setpoints")
                .WithSubIndex(2)
                .WithTitle("Switch point 2")
                .WithNumberFormat(NumberFormat.Integer);
        }
    }
}
