/*
 * Presents the device's raw zero correction as a float in the current pressure unit by wiring five
 * callbacks into the wrapped calculated parameter. Reads multiply the raw value by the factor from
 * the unit and exponent parameters. Writes divide by that factor and store the truncated raw
 * number. The unit follows the pressure unit parameter, and the limits are plus or minus a tenth
 * of the nominal span. Every source parameter is fetched by type through GetSourceParameter.
 */
using System;
using System.Collections.Generic;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Float;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Plugins.Sensors.Flex.Pressure.PBMX.Parameters.Utils;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PBMX.Parameters
{
  public class ZeroCorrectionPressureCalculatedParameter : CalculatedFloatParameterDecoratorBase
  {
    public ZeroCorrectionPressureCalculatedParameter(CalculatedFloatParameter parameter)
      : base(parameter)
    {
      // None of the five handlers uses the collection argument it receives; each looks up its
      // sources with GetSourceParameter instead.
      parameter.CalcScaledValueFunc = new Func<ICollection<IDeviceParameter>, double>(CalcScaledValueFunc);
      parameter.CalcLimiterFunc = new Func<ICollection<IDeviceParameter>, INumericLimiter>(CalcLimiterFunc);
      parameter.CalcUnitFunc = new Func<ICollection<IDeviceParameter>, Common.Utils.Unit>(CalcUnitFunc);
      parameter.CalcNumberFormatFunc = new Func<ICollection<IDeviceParameter>, Common.Utils.NumberFormat>(CalcNumberFormatFunc);
      parameter.WriteScaledValueAction = new Action<ICollection<IDeviceParameter>, double>(WriteScaledValueAction);
    }

    private void WriteScaledValueAction(ICollection<IDeviceParameter> arg1, double scaledValue)
    {
      ZeroCorrectionPressureParameter zeroParameter = GetSourceParameter<ZeroCorrectionPressureParameter>();
      PressureUnitParameter pressUnitPar = GetSourceParameter<PressureUnitParameter>();
      PressureExponentParameter exponentPar = GetSourceParameter<PressureExponentParameter>();

      // The scaled value is divided by the factor and truncated before it is stored in the raw
      // long parameter.
      zeroParameter.ScaledValue = PbmxPressureParameterUtils.CalculateRawPressureValue(scaledValue, pressUnitPar, exponentPar);
    }

    private Common.Utils.NumberFormat CalcNumberFormatFunc(ICollection<IDeviceParameter> arg)
    {
      return Common.Utils.NumberFormat.SignificantDigits;
    }

    private Common.Utils.Unit CalcUnitFunc(ICollection<IDeviceParameter> arg)
    {
      PressureUnitParameter unitPar = GetSourceParameter<PressureUnitParameter>();
      return unitPar.Unit;
    }

    private INumericLimiter CalcLimiterFunc(ICollection<IDeviceParameter> arg)
    {
      double low = GetSourceParameter<NominalLowPressureCalculatedParameter>().ScaledValue;
      // With a nominal low of 0 and a high of 10, range is 1, giving limits of -1 to 1; the limits
      // are centred on zero whatever the low value is.
      double range = (GetSourceParameter<NominalHighPressureCalculatedParameter>().ScaledValue - low) * 0.1;

      return new NumericLimiter(-range, range);
    }

    private double CalcScaledValueFunc(ICollection<IDeviceParameter> arg)
    {
      ZeroCorrectionPressureParameter parameter = GetSourceParameter<ZeroCorrectionPressureParameter>();
      PressureUnitParameter unitParameter = GetSourceParameter<PressureUnitParameter>();
      PressureExponentParameter exponentParameter = GetSourceParameter<PressureExponentParameter>();

      // The raw long value times the scaling factor; raw 250 with factor 0.01 reads as 2.5.
      return PbmxPressureParameterUtils.CalculateUnitValue(parameter, unitParameter, exponentParameter);
    }

    public static IDeviceParameterBuilder GetBuilder()
    {
      // Uses "Zero correction value" for both variable id and title, while the raw parameter binds
      // to "Offset correct".
      return new CalculatedFloatParameterBuilder<ZeroCorrectionPressureCalculatedParameter>()
        .WithVariableId("Zero correction value")
        .WithTitle("Zero correction value");
    }
  }
}
