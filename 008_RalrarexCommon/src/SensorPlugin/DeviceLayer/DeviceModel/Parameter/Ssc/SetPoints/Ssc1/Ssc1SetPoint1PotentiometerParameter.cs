/*
 * Describes the "SP 1 potentiometer" value as a long parameter at sub-index 90 of
 * "V_SensibilitySwitch". Unlike the plain set point classes, its builder also sets an update
 * interval. The class itself only forwards the wrapped parameter to its base.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.SetPoints
{
    public class Ssc1SetPoint1PotentiometerParameter : LongParameterDecoratorBase, ISsc1SetPoint1PotentiometerParameter
    {
        public Ssc1SetPoint1PotentiometerParameter(LongParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            return new LongParameterBuilder<Ssc1SetPoint1PotentiometerParameter>()
                .WithVariableId("V_SensibilitySwitch")
                .WithSubIndex(90)
                .WithTitle("SP 1 potentiometer")
                .WithUpdateIntervalMs(1000);
        }
    }
}
