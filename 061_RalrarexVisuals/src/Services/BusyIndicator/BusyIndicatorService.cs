/*
 * Shows a busy window over the element in Container and removes it by shutting down that window's
 * own Dispatcher. `_busyWindow` holds the one live window. Both show methods return early when
 * there is no Container or a window already exists. The scoped variant reads the container's
 * proportions immediately and passes show and hide actions, with the delay and minimum duration,
 * to a Scope object. HideBusyIndicator clears the field at once and does the shutdown on a
 * thread-pool task.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using Ralrarex.Common.Logging;
using Ralrarex.Common.Services.Timer;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.Toast;
using Ralrarex.Visuals.Utils;

namespace Ralrarex.Visuals.Services.BusyIndicator
{
    public class BusyIndicatorService : IBusyIndicatorService, IDisposable
    {
        private static readonly ILogger Logger = Ralrarex.Common.Logging.Logger<BusyIndicatorService>.Create();
        /// <summary>
        /// The single live busy window, or null when none is shown; set by
        /// ShowBusyIndicatorInternal and cleared by HideBusyIndicator and Dispose.
        /// </summary>
        private BusyWindow _busyWindow;

        public FrameworkElement Container { get; set; }

        public void ShowBusyIndicator()
        {
            if (Container == null)
            {
                return;
            }

            // skip, if the busy window is still alive
            if (_busyWindow != null)
            {
                return;
            }

            ShowBusyIndicatorInternal(Container.GetProportions());
        }

        public IDisposable ShowBusyIndicatorScoped(int delayMs= 0, int minDurationMs = 0)
        {
            if (Container == null)
            {
                return null;
            }

            // skip, if the busy window is still alive
            if (_busyWindow != null)
            {
                return null;
            }

            // Proportions are captured here, so a delayed show still uses the container's size at
            // the time of this call.
            var proportions = Container.GetProportions();
            Action showBusyIndicator = () => ShowBusyIndicatorInternal(proportions);
            // The caller disposes the returned scope; a C# using statement also accepts the null
            // returned above.
            var scope = new Scope(showBusyIndicator, HideBusyIndicator, delayMs, minDurationMs);
            return scope;
        }
        
        public void HideBusyIndicator()
        {
            if (_busyWindow == null)
            {
                return;
            }

            var busyWindow = _busyWindow;
            // The field is cleared synchronously, so a following show can create a new window
            // while the old one is still shutting down.
            _busyWindow = null;

            Task.Run(() =>
            {
                // try to reduce granularity issues with Invoke and InvokeShutdown
                Application.Current.Dispatcher.Invoke(delegate { }, System.Windows.Threading.DispatcherPriority.Background);
                // Ends the message loop of the window's own dispatcher, which closes that window.
                busyWindow.Dispatcher.InvokeShutdown();
            });
        }

        public void Dispose()
        {
            if (_busyWindow != null)
            { 
                _busyWindow?.Dispatcher.InvokeShutdown();
                _busyWindow = null;
            }
        }

        public void ShowBusyIndicatorInternal(UiElementProportions proportions)
        {
            try
            {
                // If creation throws, the field keeps its previous value and the failure is only
                // logged.
                _busyWindow = BusyWindow.CreateAsync(proportions);
            }
            catch (Exception e)
            {
                Logger.Warning(e, "Exception in ShowBusyIndicator");
            }
        }
    }
}
