/*
 * Supplies the IO-Link parameter-table columns: name, value, range info and description, in that
 * fixed order. It yields no columns when the menu tree type is None, and unlike the J1939 factory
 * no column depends on the Advanced flag.
 */
using Ralrarex.Visuals.UserControls.DeviceTable.Common;
using System.Collections.Generic;
using Ralrarex.Common.Devices.DeviceMenu;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.ViewModels;

namespace Ralrarex.Visuals.UserControls.DeviceTable.IoLink
{
    public class IoddDeviceTableColumnFactory : IDeviceTableColumnFactory
    {
        public IEnumerable<Column> CreateParameterColumns(MenuTreeType menuTreeType)
        {
            if (menuTreeType == MenuTreeType.None)
            {
                yield break;
            }

            yield return Column.CreateTemplated("IolName").WithWidth("186");

            yield return Column.CreateTemplated("Value").WithWidth("288");

            yield return Column.CreateTemplated("RangeInfo").WithWidth("90");

            // The star width makes the description column take the remaining space, but it never
            // shrinks below 280.
            yield return Column.CreateSimple("DESCRIPTION", "Description").WithMinWidth(280).WithWidth("*");
        }
    }
}
