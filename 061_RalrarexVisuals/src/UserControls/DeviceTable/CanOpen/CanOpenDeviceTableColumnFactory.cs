/*
 * Builds the parameter grid columns for CanOpen device tables. The Status tree gets no columns,
 * and every other tree gets Name, INDEX, Value and RangeInfo in that order. The method is an
 * iterator, so columns are created only when the result is enumerated.
 */
using System.Collections.Generic;
using Ralrarex.Common.Devices.DeviceMenu;
using Ralrarex.Visuals.UserControls.DeviceTable.Common;

namespace Ralrarex.Visuals.UserControls.DeviceTable.CanOpen
{
    public class CanOpenDeviceTableColumnFactory : IDeviceTableColumnFactory
    {
        public IEnumerable<Column> CreateParameterColumns(MenuTreeType menuTreeType)
        {
            if (menuTreeType == MenuTreeType.Status)
            {
                yield break;
            }

            yield return Column.CreateTemplated("Name").WithWidth("186");

            // Two converter instances are used, and the second has ToolTip set so the tooltip can
            // show different text from the cell.
            yield return Column.CreateCustom("INDEX", new ViewModelToIndexConverter(),
                new ViewModelToIndexConverter { ToolTip = true }).WithMinWidth(80);

            yield return Column.CreateTemplated("Value").WithWidth("288");
            yield return Column.CreateTemplated("RangeInfo").WithWidth("90");
        }
    }
}
