/*
 * Maps a bound value to one of two Visibility settings by exact runtime type match against Type.
 */
using System;
using System.Globalization;
using System.Windows;
using Ralrarex.Visuals.Converters;

namespace Ralrarex.Visuals.Converters
{
    public class TypeVisibilityConverter : ValueConverterBase
    {
        public Visibility EqualTypeValue { get; set; }

        public Visibility NotEqualTypeValue { get; set; } = Visibility.Hidden;

        public Type Type { get; set; }

        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Derived types and null values get NotEqualTypeValue. The exception is a null value
            // with Type unset: null equals null, so EqualTypeValue (Visible by default) is
            // returned.
            return (value?.GetType() == Type) ? EqualTypeValue : NotEqualTypeValue;
        }
    }
}
