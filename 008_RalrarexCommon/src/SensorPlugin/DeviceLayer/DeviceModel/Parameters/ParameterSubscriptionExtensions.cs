using System;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Events;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters
{
    /// <summary>
    /// Subscriptions to a parameter's changes, and its value as a chart shows it.
    /// </summary>
    public static class ParameterSubscriptionExtensions
    {
        public static void SubscribeUnitChanged(this IHaveUnit parameter, EventHandler<UnitChangedEventArgs> handler)
        {
            parameter.UnitChanged += handler;
        }

        public static void UnsubscribeUnitChanged(this IHaveUnit parameter, EventHandler<UnitChangedEventArgs> handler)
        {
            parameter.UnitChanged -= handler;
        }

        /// <summary>
        /// The scaled value, or NaN when it lies outside the limiter's range (a value the device
        /// reports as out of range); without a limiter the scaled value as it is.
        /// </summary>
        public static double GetScaledValueInsideLimitsOrNan(this INumericParameter parameter)
        {
            var value = parameter.ScaledValue;
            var limiter = parameter.Limiter;
            return limiter == null || (value >= limiter.Min && value <= limiter.Max) ? value : double.NaN;
        }
    }
}
