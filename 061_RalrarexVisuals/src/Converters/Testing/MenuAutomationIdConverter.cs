/*
 * Builds MENU-tagged automation IDs for menu view models. Process-data-in and process-data-out
 * items get fixed names, and every other menu gets its UniqueId. Other values get a
 * not-implemented ID.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.ViewModels;
using Ralrarex.Visuals.UserControls.DeviceTable.Flex.ViewModels;

namespace Ralrarex.Visuals.Converters.Testing;

public class MenuAutomationIdConverter : AutomationIdConverter<MenuAutomationIdConverter>, IValueConverter
{
    public object Convert(object? value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value is MenuViewModel imvm)
        {
            return BuildMenuAutomationId(imvm);
        }

        return BuildNotImplementedId(value);
    }
    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotImplementedException();
    }

    private string BuildMenuAutomationId(MenuViewModel imvm)
    {
        // The PDI check runs first, so an item reporting both would get PROCESSDATAIN; a result
        // looks like QA_MENU_PROCESSDATAIN.
        if (imvm.IsPdiItem())
        {
            return BuildAutomationId("ProcessDataIn");
        }

        if (imvm.IsPdoItem())
        {
            return BuildAutomationId("ProcessDataOut");
        }

        return BuildAutomationId(imvm.UniqueId);
    }
}
