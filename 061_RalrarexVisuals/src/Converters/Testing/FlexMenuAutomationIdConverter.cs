/*
 * Turns a bound view model into an automation identifier. CanOpen parameters use their item's id,
 * and IODD node items use their name with a RECORDITEM tag. Any other value goes to the base
 * class's not-implemented builder. The conversion only runs one way.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Visuals.UserControls.CanOpen;
using Ralrarex.Visuals.UserControls.IoLink.ViewModels;

namespace Ralrarex.Visuals.Converters.Testing
{
    public class FlexMenuAutomationIdConverter : AutomationIdConverter<FlexMenuAutomationIdConverter>, IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            switch (value)
            {
                // CanOpen parameters are matched first, so they take the id path even if they
                // would also match the node-item case below.
                case CanOpenParameterViewModel canOpenParameter:
                    return BuildAutomationId(canOpenParameter.Item.Id);
                case IoddNodeItemViewModel recordItem:
                    return BuildAutomationId(recordItem.Name, "RECORDITEM");
                default:
                    return BuildNotImplementedId(value);
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // No identifier maps back to a view model, so any attempt to convert back throws.
            throw new NotSupportedException();
        }
    }
}
