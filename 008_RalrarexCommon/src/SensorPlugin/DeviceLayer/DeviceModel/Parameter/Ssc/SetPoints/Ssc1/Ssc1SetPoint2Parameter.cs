/*
 * Describes switch point 2 of SSC 1 as a long parameter. The class only hands its wrapped
 * parameter to the set point base, and the static builder carries the addressing.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Ssc.SetPoints;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.SetPoints
{
    public class Ssc1SetPoint2Parameter : SscSetPointParameterBase, ISsc1SetPoint2Parameter
    {
        public Ssc1SetPoint2Parameter(LongParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<Ssc1SetPoint2Parameter>()
                .WithVariableId("V_SSC1_Setpoints")
                .WithSubIndex(2)
                .WithTitle("Switch point 2");
        }
    }
}
