/*
 * A busy indicator service whose show and hide methods do nothing; Container is simply stored.
 */
using System.Windows;

namespace Ralrarex.Common.ViewModels
{
    public class NullBusyIndicatorService : IBusyIndicatorService
    {
        public void ShowBusyIndicator()
        {
        }

        public void HideBusyIndicator()
        {
        }

        public FrameworkElement Container { get; set; }
    }
}
