/*
 * Declares a set point parameter as a LongParameter decorator whose builder alone supplies
 * sub-index 0, the device variable, a one-decimal format, a percentage unit and a 0.1 factor.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.Sensors.OF10.Parameter;

public class FloatSetPointParameter : LongParameterDecoratorBase
{
    public FloatSetPointParameter(LongParameter parameter) : base(parameter)
    {
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        return new LongParameterBuilder<FloatSetPointParameter>()
             .WithSubIndex(0)
             .WithVariableId("V_SSC1_SP")
             .WithNumberFormat(NumberFormat.OneDecimal)
             .WithUnit(Unit.Percentage)
             .WithFactor(0.1);
    }
}
