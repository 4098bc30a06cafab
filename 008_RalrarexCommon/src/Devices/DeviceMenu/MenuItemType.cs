namespace Ralrarex.Common.Devices.DeviceMenu;

/// <summary>
/// Group is the zero value and holds child items.
/// </summary>
public enum MenuItemType
{
    Group,
    Command,
    Value,
    Record,
    /// <summary>
    /// The names the tables give the item types: a menu is a group, a button runs a command, a
    /// (device) parameter is a value.
    /// </summary>
    Menu = Group,
    Button = Command,
    Parameter = Value,
    DeviceParameter = Value
}
