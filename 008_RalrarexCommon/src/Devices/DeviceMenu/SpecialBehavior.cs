using System;

namespace Ralrarex.Common.Devices.DeviceMenu;

/// <summary>
/// How a menu item is shown beyond its type; None is the zero value.
/// </summary>
[Flags]
public enum SpecialBehavior
{
    None = 0,
    /// <summary>
    /// The group gets no row of its own; its children's rows go to its parent.
    /// </summary>
    MergeChildren = 1,
    /// <summary>
    /// The submenu's children are placed directly under its parent.
    /// </summary>
    UnpackSubMenus = 2,
    /// <summary>
    /// The item is a process data valid flag, named with its parent's prefix.
    /// </summary>
    PdValid = 4
}
