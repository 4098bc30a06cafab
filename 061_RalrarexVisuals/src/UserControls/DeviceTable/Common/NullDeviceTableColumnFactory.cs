/*
 * A column factory that returns an empty column list for every menu tree type.
 */
using System.Collections.Generic;
using Ralrarex.Common.Devices.DeviceMenu;

namespace Ralrarex.Visuals.UserControls.DeviceTable.Common;

public class NullDeviceTableColumnFactory : IDeviceTableColumnFactory
{
    public IEnumerable<Column> CreateParameterColumns(MenuTreeType menuTreeType)
    {
        return [];
    }
}
