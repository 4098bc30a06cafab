/*
 * Describes switch point 1 of SSC 1 as a long-valued device parameter. The class adds nothing to
 * its base, so the static builder holds the whole description: variable id, sub-index and title.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc.SetPoints;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.SetPoints
{
    public class Ssc1SetPoint1Parameter : SscSetPointParameterBase, ISsc1SetPoint1Parameter
    {
        public Ssc1SetPoint1Parameter(LongParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<Ssc1SetPoint1Parameter>()
                .WithVariableId("V_SSC1_Setpoints")
                .WithSubIndex(1)
                .WithTitle("Switch point 1");
        }
    }
}
