using System.Collections.Generic;

namespace Ralrarex.Common.Devices.DeviceMenu;

/// <summary>
/// The menus built for one device: its process data and its parameter menu sets, looked up by the
/// upper-cased menu set name.
/// </summary>
public class DeviceUserMenu
{
    public IMenuItem ProcessDataMenu { get; init; }

    /// <summary>
    /// One root per process data layout (its condition in the root's condition metadata); the
    /// root's first child is the process data item.
    /// </summary>
    public IMenuItem[] ProcessDataIn { get; init; } = [];

    public IMenuItem[] ProcessDataOut { get; init; } = [];

    public ParameterMenu DefaultParameterMenu { get; init; }

    public IReadOnlyDictionary<string, ParameterMenu> ParameterMenuSets { get; init; } = new Dictionary<string, ParameterMenu>();
}
