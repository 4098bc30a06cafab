/*
 * Shows or hides a busy indicator tied to a settable WPF FrameworkElement container.
 */
using System.Windows;

namespace Ralrarex.Common.ViewModels
{
    public interface IBusyIndicatorService
{
    FrameworkElement Container { get; set; }

    void ShowBusyIndicator();

    void HideBusyIndicator();
}
}
