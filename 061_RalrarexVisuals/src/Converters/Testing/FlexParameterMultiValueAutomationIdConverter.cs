/*
 * Builds an automation id string from a bound parameter view model in a WPF multi-binding, passing
 * the tag "FLEXPARAMETER" to the inherited BuildAutomationId. IODD parameters need a string suffix
 * in the second value, while CanOpen parameters use only their item id.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Ralrarex.Visuals.UserControls.CanOpen;
using Ralrarex.Visuals.UserControls.IoLink.ViewModels;
using Caliburn.Micro;

namespace Ralrarex.Visuals.Converters.Testing
{
    public class FlexParameterMultiValueAutomationIdConverter : AutomationIdConverter<FlexParameterMultiValueAutomationIdConverter>, IMultiValueConverter
    {
        // values[0] -> IIoddItem
        // values[1] -> suffix
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Fewer than two values gives an empty id, even for a CanOpen parameter that would not
            // use the suffix.
            if (values.Length < 2)
            {
                return string.Empty;
            }

            if (values[0] is IoddParameterViewModel ioddParameterViewModel && values[1] is string suffix)
            {
                // A null Item interpolates as empty, so suffix "Label" yields "_Label".
                return BuildAutomationId($"{ioddParameterViewModel.Item?.Id}_{suffix}", "FLEXPARAMETER");
            }

            if (values[0] is CanOpenParameterViewModel canOpenParameterViewModel)
            {
                return BuildAutomationId(canOpenParameterViewModel.Item?.Id ?? "", "FLEXPARAMETER");
            }

            return string.Empty;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture) =>
            throw new NotSupportedException();
    }
}
