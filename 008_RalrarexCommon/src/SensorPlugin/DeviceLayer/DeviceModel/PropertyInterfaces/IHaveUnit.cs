/*
 * Contract for an item with a settable Unit value from Utils and a UnitChanged event that carries
 * UnitChangedEventArgs.
 */
using System;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Events;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces
{
    public interface IHaveUnit
    {
        event EventHandler<UnitChangedEventArgs> UnitChanged;
        Unit Unit { get; set; }
    }
}
