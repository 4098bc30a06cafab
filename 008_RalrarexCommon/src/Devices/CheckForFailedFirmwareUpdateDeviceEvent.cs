namespace Ralrarex.Common.Devices;

/// <summary>
/// Published through the event aggregator when a device factory finds a device of the named kind
/// that may hang in a failed firmware update; the firmware update handler of that device kind checks
/// for it and finishes the update.
/// </summary>
public class CheckForFailedFirmwareUpdateDeviceEvent
{
    public CheckForFailedFirmwareUpdateDeviceEvent(string deviceName)
    {
        DeviceName = deviceName;
    }

    public string DeviceName { get; }
}
