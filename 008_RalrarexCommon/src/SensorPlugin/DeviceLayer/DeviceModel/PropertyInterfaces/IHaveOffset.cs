/*
 * Contract for an item with a settable double Offset and an OffsetChanged event that carries
 * OffsetChangedEventArgs.
 */
using System;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Events;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces
{
    public interface IHaveOffset
    {
        event EventHandler<OffsetChangedEventArgs> OffsetChanged;
        double Offset { get; set; }
    }
}
