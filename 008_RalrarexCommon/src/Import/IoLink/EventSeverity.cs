/*
 * Event severity levels, from Notification (0) up to Error (2).
 */
namespace Ralrarex.Common.Import.IoLink;

public enum EventSeverity
{
    Notification = 0,
    Warning = 1,
    Error = 2
}
