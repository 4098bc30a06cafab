/*
 * Message type codes 0 to 3, covering plain, remote, secure and secure remote diagnostics.
 */
namespace Lorsavo.Sdl.SdlClientLibrary.Uds
{
    public enum MessageType
    {
        Diagnostics = 0x0,
        RemoteDiagnostics = 0x1,
        SecureDiagnostics = 0x2,
        SecureRemoteDiagnostics = 0x3
    }
}
