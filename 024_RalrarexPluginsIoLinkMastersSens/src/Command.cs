/*
 * Byte values that open each request and reply frame exchanged over UDP.
 */
namespace Ralrarex.Plugins.IoLinkMasters.SensControl;

internal enum Command : byte
{
    ReadParam = 1,
    WriteParam = 2,
    PdiInput = 3,
    Isdu = 4,
    Mode = 5,
    PdOutUpdate = 6,
    EventIndication = 7,
    ModeChange = 8,
    GetMode = 9,
    ReadSerialNumber = 32,
    ReadProductName = 33,
    ReadVendor = 34,
    ReadHardwareVersion = 35,
    ReadSoftwareVersion = 36,
    Heartbeat = 48
}
