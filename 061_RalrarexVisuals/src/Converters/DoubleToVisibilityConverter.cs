/*
 * Shows or hides an element by comparing a double with Threshold. The mode passed at construction
 * fixes the direction of the comparison and whether a failed check gives Collapsed or Hidden;
 * Threshold can be changed afterwards.
 */
using System;
using System.Globalization;
using System.Windows;


namespace Ralrarex.Visuals.Converters
{
    [System.Windows.Data.ValueConversion(typeof(double), typeof(Visibility))]
    public class DoubleToVisibilityConverter : ValueConverterBase
    {
        private readonly ModeEnum _mode;
        public double Threshold { get; set; }

        public DoubleToVisibilityConverter(ModeEnum mode)
        {
            _mode = mode;
        }

        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            double doubleValue;
            // Only a boxed double is accepted; an int, or a string holding a number, throws
            // ArgumentException.
            if (value is double)
            {
                doubleValue = (double)value;
            }
            else
            {
                throw new ArgumentException("Parameter value has to be of type " + typeof(double).Name, nameof(value));
            }

            // Example with Threshold 0.5: a value of 0.5 is Visible in both GreaterOrEqual modes
            // and not visible in both Less modes, because the boundary belongs to the
            // GreaterOrEqual side. NaN fails every comparison, so it is never Visible in any mode.
            switch (_mode)
            {
                case ModeEnum.VisibleIfGreaterOrEqualElseCollapsed:
                    return (doubleValue >= Threshold) ? Visibility.Visible : Visibility.Collapsed;
                case ModeEnum.VisibleIfGreaterOrEqualElseHidden:
                    return (doubleValue >= Threshold) ? Visibility.Visible : Visibility.Hidden;
                case ModeEnum.VisibleIfLessElseCollapsed:
                    return (doubleValue < Threshold) ? Visibility.Visible : Visibility.Collapsed;
                case ModeEnum.VisibleIfLessElseHidden:
                    return (doubleValue < Threshold) ? Visibility.Visible : Visibility.Hidden;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
    }
}
