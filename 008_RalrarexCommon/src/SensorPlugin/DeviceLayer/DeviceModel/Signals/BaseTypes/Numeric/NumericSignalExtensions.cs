using System;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric
{
    /// <summary>
    /// Subscribes a handler to a numeric signal's values, base signal and active state, and
    /// unsubscribes it; tells whether the signal is of a type.
    /// </summary>
    public static class NumericSignalExtensions
    {
        public static void SubscribeSignaled(this INumericSignal signal, EventHandler<NumericSignaledEventArgs> handler) => signal.Signaled += handler;

        public static void UnsubscribeSignaled(this INumericSignal signal, EventHandler<NumericSignaledEventArgs> handler) => signal.Signaled -= handler;

        public static void SubscribeBaseSignalChanged(this INumericSignal signal, EventHandler handler) => signal.BaseSignalChanged += handler;

        public static void UnsubscribeBaseSignalChanged(this INumericSignal signal, EventHandler handler) => signal.BaseSignalChanged -= handler;

        public static void SubscribeIsActiveChanged(this INumericSignal signal, EventHandler handler) => signal.IsActiveChanged += handler;

        public static void UnsubscribeIsActiveChanged(this INumericSignal signal, EventHandler handler) => signal.IsActiveChanged -= handler;

        public static bool Implements<T>(this INumericSignal signal) => signal is T;
    }
}
