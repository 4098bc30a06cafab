/*
 * Gives table rows TABLEROW-tagged automation IDs from the row's view model. A ParameterViewModel
 * uses its AutomationId, while ButtonViewModel, FlexButtonViewModel and MenuViewModel use their
 * UniqueId. Other values get a not-implemented ID, and ConvertBack is unsupported.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.ViewModels;
using Ralrarex.Visuals.UserControls.DeviceTable.Flex.ViewModels;
using Ralrarex.Visuals.UserControls.DeviceTable.IoLink.ViewModels;

namespace Ralrarex.Visuals.Converters.Testing
{
    public class TableRowAutomationIdConverter : AutomationIdConverter<TableRowAutomationIdConverter>, IValueConverter
    {
        public object Convert(object value, Type targetType, object? parameter, CultureInfo culture)
        {
            if (value is ParameterViewModel parameterViewModel)
            {
                // Each branch here passes a null parent, so matched rows get QA_TABLEROW_ plus the
                // uppercased id with spaces turned into underscores.
                return BuildAutomationIdWithOptionalParent(null, parameterViewModel.AutomationId);
            }

            if (value is ButtonViewModel iolButtonViewModel)
            {
                return BuildAutomationIdWithOptionalParent(null, iolButtonViewModel.UniqueId);
            }

            if (value is FlexButtonViewModel flexButtonViewModel)
            {
                return BuildAutomationIdWithOptionalParent(null, flexButtonViewModel.UniqueId);
            }

            if (value is MenuViewModel imvm)
            {
                return BuildAutomationIdWithOptionalParent(null, imvm.UniqueId);
            }
            
            return BuildNotImplementedId(value);
        }

        public object ConvertBack(object value, Type targetType, object? parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        private string BuildAutomationIdWithOptionalParent(string? parent, string id)
        {
            if (String.IsNullOrEmpty(parent))
            {
                return BuildAutomationId(id);
            }

            // With a parent, for example "grid" and id "row 1", the result is
            // QA_TABLEROW_GRID_ROW_1.
            return BuildAutomationId(parent.ToUpperInvariant() + "_" + id);
        }
    }
}
