using System.Collections.Generic;

namespace Ralrarex.Common.Devices.DeviceMenu;

/// <summary>
/// The menus built for one device: its process data and its parameter menu sets, looked up by the
/// upper-cased menu set name.
/// </summary>
public class DeviceUserMenu
{
    public IMenuItem ProcessDataMenu { get; init; }

    public IEnumerable<IMenuItem> ProcessDataIn { get; init; } = new List<IMenuItem>();

    public IEnumerable<IMenuItem> ProcessDataOut { get; init; } = new List<IMenuItem>();

    public ParameterMenu DefaultParameterMenu { get; init; }

    public IReadOnlyDictionary<string, ParameterMenu> ParameterMenuSets { get; init; } = new Dictionary<string, ParameterMenu>();
}
