using System;

namespace Ralrarex.Common.Utils
{
    /// <summary>
    /// Converts a value between the temperature units (°C, °F, K); a value in its own unit stays as
    /// it is.
    /// </summary>
    public static class UnitConverter
    {
        public static double ConvertUnit(double value, Unit fromUnit, Unit toUnit)
        {
            return fromUnit == toUnit ? value : FromCelsius(ToCelsius(value, fromUnit), toUnit);
        }

        public static float ConvertUnit(float value, Unit fromUnit, Unit toUnit)
        {
            return (float)ConvertUnit((double)value, fromUnit, toUnit);
        }

        private static double ToCelsius(double value, Unit unit)
        {
            return unit switch
            {
                Unit.Celsius => value,
                Unit.Fahrenheit => (value - 32) * 5 / 9,
                Unit.Kelvin => value - 273.15,
                _ => throw new ArgumentException($"No conversion from {unit}", nameof(unit))
            };
        }

        private static double FromCelsius(double value, Unit unit)
        {
            return unit switch
            {
                Unit.Celsius => value,
                Unit.Fahrenheit => value * 9 / 5 + 32,
                Unit.Kelvin => value + 273.15,
                _ => throw new ArgumentException($"No conversion to {unit}", nameof(unit))
            };
        }
    }
}
