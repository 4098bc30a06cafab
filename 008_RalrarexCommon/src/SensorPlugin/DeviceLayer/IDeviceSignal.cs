using System;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.Signals;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer
{
    /// <summary>
    /// Signal which can be compliant to a sensor device
    /// </summary>
    public interface IDeviceSignal : IDeviceAssignable, ISignal, IHaveMetaData, IHaveTitle, IDisposable
    {
        /// <summary>
        /// Signal that this device signal is based on.
        /// </summary>
        ISignal BaseSignal { get; }
    }
}
