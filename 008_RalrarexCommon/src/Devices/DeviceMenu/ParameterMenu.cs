using System.Collections.Generic;

namespace Ralrarex.Common.Devices.DeviceMenu;

/// <summary>
/// One parameter menu set; each top-level parameter item becomes a tab.
/// </summary>
public class ParameterMenu
{
    public IEnumerable<IMenuItem> Parameters { get; init; } = new List<IMenuItem>();
}
