/*
 * Describes the second set point of BDC1, read from sub-index 2 of the same V_BDC1_Setpoint
 * variable as set point 1 and shown in millimetres.
 */
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Bdc
{
    public class Bdc1SetPoint2Parameter : LongParameterDecoratorBase, IBdc1SetPoint2Parameter
    {
        public Bdc1SetPoint2Parameter(LongParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Unlike set point 1, this chain sets no number format, so that setting stays at the
            // builder's default.
            return new LongParameterBuilder<Bdc1SetPoint2Parameter>()
                   .WithVariableId("V_BDC1_Setpoint")
                   .WithSubIndex(2)
                   .WithTitle("Set point 2")
                   .WithUnit(Unit.Millimeter);
        }
    }
}
