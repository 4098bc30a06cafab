using System;

namespace Ralrarex.Common.Flex.Devices;

/// <summary>
/// EventArgs for device offline detection.
/// </summary>
public class DeviceOfflineDetectedEventArgs : EventArgs
{
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="flexSensor">The <see cref="IFlexSensor"/> of the device</param>
    public DeviceOfflineDetectedEventArgs(IFlexSensor flexSensor)
    {
        FlexSensor = flexSensor;
    }

    /// <summary>
    /// The <see cref="IFlexSensor"/> of the device.
    /// </summary>
    public IFlexSensor FlexSensor { get; }
}

/// <summary>
/// EventArgs for device disconnect.
/// </summary>
public class DeviceDisconnectedEventArgs : DeviceOfflineDetectedEventArgs
{
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="flexSensor">The <see cref="IFlexSensor"/> of the device</param>
    public DeviceDisconnectedEventArgs(IFlexSensor flexSensor) : base(flexSensor)
    { }
}
