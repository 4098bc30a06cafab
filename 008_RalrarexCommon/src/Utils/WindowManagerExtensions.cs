using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Caliburn.Micro;
using Nito.AsyncEx;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Interfaces;

namespace Ralrarex.Common.Utils
{
    /// <summary>
    /// Dialogs that close by themselves when what they belong to goes away: the screen that showed
    /// them is deactivated, the object is disposed, or the device reaches one of the given states.
    /// The result is the dialog's result; a dialog that closed by itself gives no true result.
    /// </summary>
    public static class WindowManagerExtensions
    {
        public static Task<bool?> ShowSelfClosingDialogAsync(this IWindowManager windowManager, IDeactivate parent, IClose canClose)
        {
            Task OnDeactivated(object sender, DeactivationEventArgs e) => canClose.TryCloseAsync();

            return ShowDialogWhile(windowManager, canClose,
                () => parent.Deactivated += OnDeactivated,
                () => parent.Deactivated -= OnDeactivated);
        }

        /// <summary>
        /// The dialog closes when the first of the given parents is deactivated.
        /// </summary>
        public static Task<bool?> ShowSelfClosingDialogAsync(this IWindowManager windowManager, IEnumerable<IDeactivate> parents, IClose canClose)
        {
            var parentList = parents.ToList();
            Task OnDeactivated(object sender, DeactivationEventArgs e) => canClose.TryCloseAsync();

            return ShowDialogWhile(windowManager, canClose,
                () => parentList.ForEach(parent => parent.Deactivated += OnDeactivated),
                () => parentList.ForEach(parent => parent.Deactivated -= OnDeactivated));
        }

        public static Task<bool?> ShowSelfClosingDialogAsync(this IWindowManager windowManager, INotifyDisposed parent, IClose canClose)
        {
            void OnDisposed(object sender, EventArgs e) => canClose.TryCloseAsync();

            return ShowDialogWhile(windowManager, canClose,
                () => parent.Disposed += OnDisposed,
                () => parent.Disposed -= OnDisposed);
        }

        /// <summary>
        /// The dialog closes when the sensor is disposed (it went away).
        /// </summary>
        public static Task<bool?> ShowSelfClosingDialogAsync(this IWindowManager windowManager, ISensor sensor, IClose canClose)
        {
            void OnDisposing(object sender, EventArgs e) => Execute.OnUIThread(() => canClose.TryCloseAsync());

            return ShowDialogWhile(windowManager, canClose,
                () => sensor.SensorDisposingEvent += OnDisposing,
                () => sensor.SensorDisposingEvent -= OnDisposing);
        }

        public static Task<bool?> ShowSelfClosingDialogAsync(this IWindowManager windowManager, IConnectable device, IClose canClose,
            IEnumerable<DeviceState> closeOnStates)
        {
            var states = closeOnStates.ToList();

            void OnStateChanged(object sender, DeviceStateChangedEventArgs e)
            {
                if (states.Contains(e.NewState))
                {
                    Execute.OnUIThread(() => canClose.TryCloseAsync());
                }
            }

            return ShowDialogWhile(windowManager, canClose,
                () => device.StateChanged += OnStateChanged,
                () => device.StateChanged -= OnStateChanged);
        }

        /// <summary>
        /// Shows the dialog and waits for it (the caller's thread waits, as a dialog does).
        /// </summary>
        public static bool? ShowSelfClosingDialog(this IWindowManager windowManager, IDeactivate parent, IClose canClose)
        {
            return AsyncContext.Run(() => windowManager.ShowSelfClosingDialogAsync(parent, canClose));
        }

        public static bool? ShowDialog(this IWindowManager windowManager, object rootModel)
        {
            return AsyncContext.Run(() => windowManager.ShowDialogAsync(rootModel));
        }

        private static async Task<bool?> ShowDialogWhile(IWindowManager windowManager, IClose canClose, Action subscribe, Action unsubscribe)
        {
            subscribe();
            try
            {
                return await windowManager.ShowDialogAsync(canClose);
            }
            finally
            {
                unsubscribe();
            }
        }
    }
}
