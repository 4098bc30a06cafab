/*
 * Fixed byte codes for the LSS commands. The selective-switch run 0x40–0x43 covers one identity
 * field each, and 0x44 is its response.
 */
namespace Ralrarex.Common.Devices.CanOpen.Lss;

public enum LssCommandSpecifier : byte
{
    SwitchStateGlobal = 0x04,
    ConfigureNodeId = 0x11,
    ConfigureBitTiming = 0x13,
    ActivateBitTiming = 0x15,
    StoreConfiguration = 0x17,
    SwitchStateSelectiveVendorId = 0x40,
    SwitchStateSelectiveProductCode = 0x41,
    SwitchStateSelectiveRevisionNumber = 0x42,
    SwitchStateSelectiveSerialNumber = 0x43,
    SwitchStateSelectiveResponse = 0x44
}
