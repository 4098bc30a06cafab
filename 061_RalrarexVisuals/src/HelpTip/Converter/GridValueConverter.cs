/*
 * Converts a bound value to an integer divided by the converter parameter, using integer division:
 * a value of 10 with parameter 3 gives 3.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Ralrarex.Visuals.HelpTip.Converter;

public class GridValueConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter,
        CultureInfo culture)
    {
        if (value == null) return 0;
        // With no parameter the divisor is 1, so an integer value passes through unchanged; a null
        // value or a non-integer value or parameter gives 0.
        if (parameter == null) parameter = 1;
        if (int.TryParse(parameter.ToString(), out var result) && int.TryParse(value.ToString(), out var vResult))
            return vResult / result;

        return 0;
    }

    public object ConvertBack(object value, Type targetType, object parameter,
        CultureInfo culture)
    {
        throw new NotImplementedException();
    }
}
