/*
 * Builds automation ids for IODD parameters and buttons in a WPF multi-binding, where the second
 * value must be a string suffix. Parameters are tagged "IODDPARAMETER", and buttons are tagged
 * "IODDBUTTON" and also include their Value.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Ralrarex.Visuals.UserControls.IoLink.ViewModels;
using Caliburn.Micro;

namespace Ralrarex.Visuals.Converters.Testing
{
    public class IoddParameterMultiValueAutomationIdConverter : AutomationIdConverter<IoddParameterMultiValueAutomationIdConverter>, IMultiValueConverter
    {
        // values[0] -> IIoddItem
        // values[1] -> suffix
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values.Length >= 2)
            {
                if (values[0] is IoddParameterViewModel ioddParameterViewModel && values[1] is string suffix)
                {
                    return BuildAutomationId($"{ioddParameterViewModel.Item?.Id}_{suffix}", "IODDPARAMETER");
                }

                if (values[0] is IoddButtonViewModel ioddButtonViewModel && values[1] is string suffix2)
                {
                    // For item id "V1", value 3 and suffix "Btn", the text passed is "V1_3_Btn". A
                    // null Item gives "_3_Btn".
                    return BuildAutomationId($"{ioddButtonViewModel.Item?.Id}_{ioddButtonViewModel.Value}_{suffix2}", "IODDBUTTON");
                }
            }

            // Too few values, a non-string suffix or any other view model type all give an empty
            // id.
            return string.Empty;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture) => throw new NotSupportedException();
    }
}
