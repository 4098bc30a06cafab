/*
 * Exposes a settable double offset together with an OffsetChanged event carrying
 * OffsetChangedEventArgs.
 */
using System;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Events;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter
{
    public interface IHaveOffset
    {
        event EventHandler<OffsetChangedEventArgs> OffsetChanged;

        double Offset { get; set; }
    }
}
