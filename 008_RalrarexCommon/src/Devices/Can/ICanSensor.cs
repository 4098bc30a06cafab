using System.ComponentModel;

namespace Ralrarex.Common.Devices.Can;

/// <summary>
/// A CAN sensor delivers signals over CAN.
/// </summary>
public interface ICanSensor<T> : ISensor, IDevice, IHaveCompatibilityId, INotifyPropertyChanged
    where T : ICanDeviceConfiguration
{
    /// <summary>
    /// Configuration type is fixed by the generic parameter.
    /// </summary>
    T Configuration { get; }
}
