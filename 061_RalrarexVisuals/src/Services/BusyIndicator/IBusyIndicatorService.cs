using System;
using System.Windows;

namespace Ralrarex.Visuals.Services.BusyIndicator;

public interface IBusyIndicatorService {
    // In this container a busy indicator will be shown 
    // Set in FooterDialogView or ViewModel with no own footer
    FrameworkElement Container { get; set; }

    /// <summary>
    /// Calls come in pairs: each ShowBusyIndicator needs a matching HideBusyIndicator.
    /// </summary>
    void ShowBusyIndicator();
    void HideBusyIndicator();

    /// <summary>
    /// Show busy indicator until the return value is disposed. 
    /// </summary>
    /// <param name="delayMs">The busy indicator will be shown after the given delay. Use this delay to avoid flickering.</param>
    /// <param name="minDurationMs">The busy indicator will be shown at least for the given duration. Use this duration to reache a visible time span.</param>
    IDisposable ShowBusyIndicatorScoped(int delayMs = 0, int minDurationMs = 0);
}
