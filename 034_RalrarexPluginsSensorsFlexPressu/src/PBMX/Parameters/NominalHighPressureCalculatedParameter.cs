/*
 * Shows the nominal full-scale pressure in the current pressure unit by converting the stored
 * NominalHighPressureParameter with the pressure unit and exponent parameters on each read. It
 * installs no write action. Its limiter spans the whole double range, so it sets no bound of its
 * own. Its ScaledValue also serves as the full-scale input to the high-pressure limits of the
 * adjustable calculated parameter.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.Flex.Pressure.PBMX.Parameters.Utils;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PBMX.Parameters;

public class NominalHighPressureCalculatedParameter: CalculatedFloatParameterDecoratorBase
{
    public NominalHighPressureCalculatedParameter(CalculatedFloatParameter parameter) : base(parameter)
    {
        parameter.CalcScaledValueFunc = CalcScaledValueFunc;
        parameter.CalcLimiterFunc = CalcLimiterFunc;
        parameter.CalcUnitFunc = CalcUnitFunc;
        parameter.CalcNumberFormatFunc = CalcNumberFormatFunc;
    }

    private NumberFormat CalcNumberFormatFunc(System.Collections.Generic.ICollection<IDeviceParameter> arg)
    {
        return NumberFormat.Auto;
    }

    private INumericLimiter CalcLimiterFunc(System.Collections.Generic.ICollection<IDeviceParameter> arg)
    {
        return new NumericLimiter(double.MinValue, double.MaxValue);
    }

    private Unit CalcUnitFunc(System.Collections.Generic.ICollection<IDeviceParameter> arg)
    {
        return GetSourceParameter<PressureUnitParameter>().Unit;
    }

    /// <summary>
    /// The collection argument is ignored and the three source parameters are looked up on every
    /// call, so a change of unit or exponent appears on the next read.
    /// </summary>
    private double CalcScaledValueFunc(System.Collections.Generic.ICollection<IDeviceParameter> arg)
    {
        var nominalHighPressureRawParameter = GetSourceParameter<NominalHighPressureParameter>();
        var unit = GetSourceParameter<PressureUnitParameter>();
        var exp = GetSourceParameter<PressureExponentParameter>();
        return nominalHighPressureRawParameter.CalculateUnitValue(unit, exp);
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
        return new CalculatedFloatParameterBuilder<NominalHighPressureCalculatedParameter>()
            .WithVariableId("FS pressure point adjustable")
            .WithTitle("Nominal high pressure");
    }
}
