namespace Ralrarex.Common.Devices;

/// <summary>
/// All is a filter value covering every other tag, not a kind of device.
/// </summary>
public enum DeviceTypeTag
{
    All,
    IoLink,
    Can,
    Flex,
    Direct,
    Other,
    Input,
    Output,
    Hardware,
    Master,
    Indies4,
    IoLinkMaster,
    Gateway,
    Discovered,
    DeviceManagement,
    Ethernet,
    Usb,
    ComPort,
    Encoder
}
