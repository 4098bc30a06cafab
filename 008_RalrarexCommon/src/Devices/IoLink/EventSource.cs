namespace Ralrarex.Common.Devices.IoLink;

/// <summary>
/// Values follow the IO-Link event source bit.
/// </summary>
public enum EventSource
{
    /// <summary>
    /// Device instance (external event)
    /// </summary>
    Device = 0,
    /// <summary>
    /// Master instance (internal event)
    /// </summary>
    Master = 1
}
