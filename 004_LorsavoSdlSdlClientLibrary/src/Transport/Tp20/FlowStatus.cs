/*
 * Flow-status codes with their byte values: continue to send, wait, or overflow.
 */
namespace Lorsavo.Sdl.SdlClientLibrary.Transport.Tp20;

public enum FlowStatus
{
    ContinueToSend = 0x00,
    Wait = 0x01,
    Overflow = 0x02
}
