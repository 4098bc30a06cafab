/*
 * Multi-binding converter that combines a view model (first value) with a string (second value)
 * into a PARAMETER or BUTTON automation ID. The explicit tag overrides the one derived from the
 * type name. Unmatched or short input gives an empty string.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.ViewModels;
using Ralrarex.Visuals.UserControls.DeviceTable.Flex.ViewModels;
using Ralrarex.Visuals.UserControls.DeviceTable.IoLink.ViewModels;

namespace Ralrarex.Visuals.Converters.Testing
{
    public class ParameterMultiValueAutomationIdConverter : AutomationIdConverter<ParameterMultiValueAutomationIdConverter>, IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object? parameter, CultureInfo culture)
        {
            if (values.Length >= 2)
            {
                if (values[0] is ParameterViewModel parameterViewModel
                    && values[1] is string valueType)
                {
                    // Example: Item Id 5 and "value" give QA_PARAMETER_5_VALUE. A null Item still
                    // yields QA_PARAMETER__VALUE, because the separator keeps the id non-empty.
                    return BuildAutomationId(parameterViewModel.Item?.Id + "_" + valueType, "PARAMETER");
                }
                if (values[0] is ButtonViewModel flexParameterViewModel
                    && values[1] is string buttonType)
                {
                    // The button's Value sits between Id and type, so two buttons on one item
                    // differ by Value.
                    return BuildAutomationId($"{flexParameterViewModel.Item?.Id}_{flexParameterViewModel.Value}_{buttonType}", "BUTTON");
                }
                if (values[0] is DataViewerEntryViewModel entryViewModel
                    && values[1] is string itemStatus)
                {
                    return BuildAutomationId(entryViewModel.Item?.Id + "_" + itemStatus, "PARAMETER");
                }
            }

            return String.Empty;
        }
        
        public object[] ConvertBack(object value, Type[] targetTypes, object? parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
