/*
 * UDS diagnostic session types with their byte values, used as the session requested by
 * SessionControl.
 */
namespace Lorsavo.Sdl.SdlClientLibrary.Uds;

public enum DiagnosticSession
{
    Reserved = 0x00,
    Default = 0x01,
    Programming = 0x02,
    ExtendedDiagnostic = 0x03,
    SafetySystemDiagnostic = 0x04
}
