using System;

namespace Ralrarex.Common.Devices.DeviceMenu;

/// <summary>
/// Which menu tree of a device a menu (a table tab) shows; the side pane groups show or hide
/// themselves by it, and the table picks its columns by it.
/// </summary>
[Flags]
public enum MenuTreeType
{
    None = 0,
    Default = 1,
    Favorites = 2,
    ProcessData = 4,
    PARAMETER = 8,
    AggregatedParameter = 16,
    Communication = 32,
    Application = 64,
    Configuration = 128,
    Status = 256,
    Advanced = 512,
    Table = 1024
}
