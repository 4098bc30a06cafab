/*
 * Maps one bound view model to an automation id through the inherited builders. Menus get an id
 * from their kind or unique id, process data views use their header, and any other value goes to
 * BuildNotImplementedId.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Caliburn.Micro;
using Ralrarex.Visuals.UserControls.IoLink.ViewModels;

namespace Ralrarex.Visuals.Converters.Testing
{
    public class IoddMenuAutomationIdConverter : AutomationIdConverter<IoddMenuAutomationIdConverter>, IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            switch (value)
            {
                case IoddMenuViewModel imvm:
                    {
                        return BuildMenuAutomationId(imvm);
                    }
                case IoddProcessDataViewModel ipdvm:
                    {
                        return BuildAutomationId(ipdvm.Header);
                    }
                default:
                    {
                        return BuildNotImplementedId(value);
                    }
            }
        }

        /// <summary>
        /// The conversion is one-way, so any binding that writes back throws NotSupportedException.
        /// </summary>
        public object ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture) =>
            throw new NotSupportedException();

        private string BuildMenuAutomationId(IoddMenuViewModel imvm)
        {
            // Process-data-in and process-data-out menus get fixed ids that do not depend on
            // UniqueId. The in check runs first, so it wins if both hold.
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
}
