using Ralrarex.Common.J1939.Device.Interfaces;

namespace Ralrarex.Common.J1939.Device;

/// <summary>
/// Names the device that stopped answering.
/// </summary>
public class J1939DeviceOfflineDetectedEventArgs(IJ1939Device j1939Device) : EventArgs
{
    public IJ1939Device J1939Device { get; } = j1939Device;
}
