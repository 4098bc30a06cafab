/*
 * Multi-value converter that applies the converter delivered in the second binding value to the
 * item view model delivered in the first. It returns null unless there are exactly two values of
 * those kinds.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.ViewModels;

namespace Ralrarex.Visuals.UserControls.DeviceTable.Common.Views
{
    public class CustomColumnConverter : MarkupExtension, IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values.Length != 2)
            {
                return null;
            }

            if (!(values[0] is IItemViewModel itemViewModel) || values[1] is not IValueConverter converter)
            {
                return null;
            }

            return converter.Convert(itemViewModel, targetType, parameter, culture);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Returning itself lets XAML use the converter inline as a markup extension.
        /// </summary>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
