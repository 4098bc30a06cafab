/*
 * Wraps a Color in a new SolidColorBrush for bindings that supply a color where a brush is
 * expected. A null value passes through as null, and a Color yields a fresh brush on every call.
 * Any other type throws InvalidOperationException naming that type, and converting back is not
 * supported.
 */
using System;
using System.Windows.Media;

#pragma warning disable 1591

namespace Ralrarex.Visuals.Converters
{
    [System.Windows.Data.ValueConversion(typeof(Color), typeof(SolidColorBrush))]
    public class ColorToSolidColorBrushValueConverter : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }

            if (value is Color)
            {
                var c = (Color)value;
                return new System.Windows.Media.SolidColorBrush(c);
            }

            var type = value.GetType();
            throw new InvalidOperationException("Unsupported type [" + type.Name + "]");
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
