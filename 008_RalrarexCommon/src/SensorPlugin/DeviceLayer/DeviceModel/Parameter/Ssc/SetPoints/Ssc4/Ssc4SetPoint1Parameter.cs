/*
 * Wraps a long device parameter as SSC4's first switch point, read from sub-index 1 of
 * "V_SSC4_Setpoints". The base class exposes it through ISscSetPointParameter.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc.SetPoints;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc4.SetPoints
{
    public class Ssc4SetPoint1Parameter : SscSetPointParameterBase, ISsc4SetPoint1Parameter
    {
        public Ssc4SetPoint1Parameter(LongParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // The variable id and sub-index together identify the value on the device, and integer
            // formatting is requested as for SSC3.
            return new LongParameterBuilder<Ssc4SetPoint1Parameter>()
                .WithVariableId("V_SSC4_Setpoints")
                .WithSubIndex(1)
                .WithTitle("Switch point 1")
                .WithNumberFormat(NumberFormat.Integer);
        }
    }
}
