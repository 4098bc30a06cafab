using System;
using System.Globalization;
using System.Windows.Data;

namespace Ralrarex.Visuals.Converters
{
    /// <summary>
    /// Base of the one-way converters: a subclass writes Convert; converting back is not supported.
    /// </summary>
    public abstract class ValueConverterBase : IValueConverter
    {
        public abstract object Convert(object value, Type targetType, object parameter, CultureInfo culture);

        public virtual object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException($"{GetType().Name} converts one way only.");
        }
    }
}
