/*
 * Event severity from Notification to Error; zero is Reserved.
 */
namespace Ralrarex.Common.Devices.IoLink;

public enum EventType
{
    Reserved = 0,
    Notification = 1,
    Warning = 2,
    Error = 3
}
