/*
 * Categories for tagging device kinds, with All covering every kind.
 */
namespace Ralrarex.Common.Devices;

public enum DeviceTypeTag
{
    All,
    IoLink,
    Can,
    Flex,
    Direct,
    Other
}
