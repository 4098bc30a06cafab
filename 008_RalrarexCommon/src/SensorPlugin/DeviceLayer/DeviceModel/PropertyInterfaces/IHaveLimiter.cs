/*
 * Contract for an item whose numeric limits are held in a replaceable INumericLimiter object,
 * together with a LimiterChanged event that carries its own argument type.
 */
using System;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Events;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces
{
    public interface IHaveLimiter
    {
        event EventHandler<LimiterChangedEventArgs> LimiterChanged;
        INumericLimiter Limiter { get; set; }
    }
}
