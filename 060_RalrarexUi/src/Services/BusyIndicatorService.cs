/*
 * Keeps at most one busy window over a container element; showing is skipped without a container
 * or while a window exists, and hiding clears the reference at once, then shuts the window's
 * dispatcher from a background task.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using Ralrarex.Ui.Views;
using Ralrarex.Common.Logging;

namespace Ralrarex.Ui.Services;

public interface IBusyIndicatorService
{
    FrameworkElement Container { get; set; }

    void ShowBusyIndicator();

    void HideBusyIndicator();
}

public class BusyIndicatorService : IBusyIndicatorService, IDisposable
{
    private static readonly ILogger Logger = Logger<BusyIndicatorService>.Create();

    private BusyWindow _busyWindow;

    public FrameworkElement Container { get; set; }

    public void ShowBusyIndicator()
    {
        if (Container == null) return;
        // Repeated calls do nothing until Hide or Dispose clears the field.
        if (_busyWindow != null) return;

        try
        {
            _busyWindow = BusyWindow.CreateAsync(Container);
        }
        catch (Exception ex)
        {
            // A failed creation leaves the field null, so a later call retries.
            Logger.Warning(ex, "Exception in ShowBusyIndicator");
        }
    }

    public void HideBusyIndicator()
    {
        if (_busyWindow == null) return;

        var busyWindow = _busyWindow;
        // Clearing first lets a following Show create a new window before the old one has shut
        // down.
        _busyWindow = null;

        _ = Task.Run(() =>
        {
            // The empty callback blocks until the application dispatcher has worked through
            // pending items down to Background priority.
            Application.Current.Dispatcher.Invoke(() =>
            {
            }, DispatcherPriority.Background); 

            busyWindow.Dispatcher.InvokeShutdown();
        });
    }

    public void Dispose()
    {
        if (_busyWindow != null)
        {
            _busyWindow.Dispatcher.InvokeShutdown();
            _busyWindow = null;
        }
    }
}
