/*
 * Describes the first set point of BDC1 as a decorated long parameter. GetBuilder chains fluent
 * setters to address sub-index 1 of V_BDC1_Setpoint, shown as an integer in millimetres.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Bdc
{
    public class Bdc1SetPoint1Parameter : LongParameterDecoratorBase, IBdc1SetPoint1Parameter
    {
        public Bdc1SetPoint1Parameter(LongParameter parameter) : base(parameter)
        {
        }

        public static IDeviceParameterBuilder GetBuilder()
        {
            // Each call in the chain returns the builder, so the result is the configured builder
            // itself. The number format and unit setters need the builder to support those
            // settings.
            return new LongParameterBuilder<Bdc1SetPoint1Parameter>()
                   .WithVariableId("V_BDC1_Setpoint")
                   .WithSubIndex(1)
                   .WithTitle("Set point 1")
                   .WithNumberFormat(NumberFormat.Integer)
                   .WithUnit(Unit.Millimeter);
        }
    }
}
