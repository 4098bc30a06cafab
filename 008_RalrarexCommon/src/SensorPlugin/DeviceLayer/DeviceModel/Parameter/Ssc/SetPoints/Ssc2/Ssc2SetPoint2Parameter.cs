/*
 * Wraps a long device parameter as SSC2's second switch point, taken from sub-index 2 of
 * "V_SSC2_Setpoints". Deriving from SscSetPointParameterBase exposes it through
 * ISscSetPointParameter like the other set points.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc.SetPoints;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.SetPoints
{
    public class Ssc2SetPoint2Parameter : SscSetPointParameterBase, ISsc2SetPoint2Parameter
    {
        public Ssc2SetPoint2Parameter(LongParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// This shares the variable id with Ssc2SetPoint1Parameter; sub-index 2, rather than 1,
        /// selects the second entry.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<Ssc2SetPoint2Parameter>()
                .WithVariableId("V_SSC2_Setpoints")
                .WithSubIndex(2)
                .WithTitle("Switch point 2");
        }
    }
}
