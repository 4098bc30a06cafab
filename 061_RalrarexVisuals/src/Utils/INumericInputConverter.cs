/*
 * Extends the integer converter with the same try-style text conversions for double and float
 * values.
 */
namespace Ralrarex.Visuals.Utils
{
    public interface INumericInputConverter : IIntegerInputConverter
    {
        bool TryStringToValue(string valueAsString, out double value);
        bool TryStringToValue(string valueAsString, out float value);

        bool TryValueToString(double value, out string valueAsString);
        bool TryValueToString(float value, out string valueAsString);
    }
}
