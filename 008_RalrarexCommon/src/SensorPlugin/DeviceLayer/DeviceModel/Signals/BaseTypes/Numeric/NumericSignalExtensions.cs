using System;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric
{
    /// <summary>
    /// Subscribes a handler to a numeric signal's values and unsubscribes it.
    /// </summary>
    public static class NumericSignalExtensions
    {
        public static void SubscribeSignaled(this INumericSignal signal, EventHandler<NumericSignaledEventArgs> handler) => signal.Signaled += handler;

        public static void UnsubscribeSignaled(this INumericSignal signal, EventHandler<NumericSignaledEventArgs> handler) => signal.Signaled -= handler;
    }
}
