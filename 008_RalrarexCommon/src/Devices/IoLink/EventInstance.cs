namespace Ralrarex.Common.Devices.IoLink;

/// <summary>
/// Where an IO-Link event was raised; Unknown is the zero value.
/// </summary>
public enum EventInstance
{
    Unknown = 0,
    Application = 1,
    System = 2,
    Communication = 3,
    Process = 4
}
