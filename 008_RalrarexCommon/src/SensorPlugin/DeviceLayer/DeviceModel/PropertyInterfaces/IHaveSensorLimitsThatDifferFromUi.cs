/*
 * Contract for an item with a second, settable INumericLimiter named UiLimiter and a plain
 * UiLimiterChanged event that has no custom arguments.
 */
using System;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces
{
    public interface IHaveSensorLimitsThatDifferFromUi
    {
        event EventHandler UiLimiterChanged;
        INumericLimiter UiLimiter { get; set; }
    }
}
