/*
 * Kinds of menu entries; Group is the zero default.
 */
namespace Ralrarex.Common.Devices.DeviceMenu;

public enum MenuItemType
{
    Group,
    Command,
    Value,
    Record,
}
