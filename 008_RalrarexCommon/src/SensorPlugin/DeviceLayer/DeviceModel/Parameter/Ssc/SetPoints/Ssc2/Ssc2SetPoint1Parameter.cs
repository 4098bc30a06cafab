/*
 * Wraps a long device parameter as SSC2's first switch point, taken from sub-index 1 of
 * "V_SSC2_Setpoints". Deriving from SscSetPointParameterBase lets it be handled through
 * ISscSetPointParameter along with the other set points.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc.SetPoints;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc2.SetPoints
{
    public class Ssc2SetPoint1Parameter : SscSetPointParameterBase, ISsc2SetPoint1Parameter
    {
        public Ssc2SetPoint1Parameter(LongParameter parameter) : base(parameter)
        {
        }

        /// <summary>
        /// Sub-index 1 here and sub-index 2 in Ssc2SetPoint2Parameter address two entries under the
        /// same variable id. The entries are told apart only by that number.
        /// </summary>
        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<Ssc2SetPoint1Parameter>()
                .WithVariableId("V_SSC2_Setpoints")
                .WithSubIndex(1)
                .WithTitle("Switch point 1");
        }
    }
}
