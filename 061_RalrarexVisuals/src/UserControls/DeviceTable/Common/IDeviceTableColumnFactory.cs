/*
 * Builds the parameter columns of the device table for a given menu tree type.
 */
using System.Collections.Generic;
using Ralrarex.Common.Devices.DeviceMenu;

namespace Ralrarex.Visuals.UserControls.DeviceTable.Common
{
    public interface IDeviceTableColumnFactory
    {
        IEnumerable<Column> CreateParameterColumns(MenuTreeType menuTreeType);
    }
}
