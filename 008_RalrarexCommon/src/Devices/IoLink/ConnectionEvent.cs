/*
 * Two-way connection change, with Connected as the zero default.
 */
namespace Ralrarex.Common.Devices.IoLink;

public enum ConnectionEvent
{
    Connected,
    Disconnected
}
