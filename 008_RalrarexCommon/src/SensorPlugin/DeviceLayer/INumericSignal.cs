/*
 * PDI signal with unit, number format and factor that raises Signaled with numeric event args.
 */
using System;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer
{
    public interface INumericSignal : IDevicePdiSignal, IHaveUnit, IHaveNumberFormat, IHaveFactor
    {
        event EventHandler<NumericSignaledEventArgs> Signaled;
    }
}
