/*
 * Converts pressures between the raw integer stored on the device and a value in the selected
 * pressure unit. Both directions use one scaling factor built from an exponent byte and the unit's
 * conversion factor: raw-to-unit multiplies by it, while unit-to-raw divides by it and truncates.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using System;
using Ralrarex.Plugins.Sensors.Flex.Pressure.PFMH.Utils;

namespace Ralrarex.Plugins.Sensors.Flex.Pressure.PBMX.Parameters.Utils
{
  internal static class PbmxPressureParameterUtils
  {
    public static double CalculateRawPressureValue(this double scaledValue, PressureUnitParameter unitParameter, PressureExponentParameter exponentParameter)
    {
      if (unitParameter == null)
        throw new Exception("Necessary parameters not defined");
      // Factor between raw value and bar value (see Table 2 in PBM.pdf datasheet)
      double pressure = GetScalingFactor(unitParameter, exponentParameter);

      // The long cast truncates toward zero: with factor 0.01, 2.579 becomes 257, not 258.
      return (long)(scaledValue / pressure);
    }


    public static double CalculateUnitValue(this LongParameterDecoratorBase valueParameter, PressureUnitParameter unitParameter, PressureExponentParameter exponentParameter)
    {
      if (valueParameter == null || unitParameter == null)
        throw new InvalidOperationException("Required parameters are missing");

      // Factor between raw value and bar value (see Table 2 in PBM.pdf datasheet)
      double pressure = GetScalingFactor(unitParameter, exponentParameter);

      return valueParameter.Value * pressure;
    }

    public static double GetScalingFactor(PressureUnitParameter unitParameter, PressureExponentParameter exponentParameter)
    {
      // Takes the first byte of the BitConverter encoding and clears its top bit, so exp is 0 to
      // 127; exp 3 gives 10^3 × 0.00001 = 0.01 times the unit factor.
      var pressExponent = BitConverter.GetBytes(exponentParameter.Value)[0];
      byte exp = (byte)(pressExponent & 0x7F);
      return Math.Pow(10, exp)
        * 0.00001
        * UnitFactors.GetConversionFactor(unitParameter.Unit);
    }
  }
}
