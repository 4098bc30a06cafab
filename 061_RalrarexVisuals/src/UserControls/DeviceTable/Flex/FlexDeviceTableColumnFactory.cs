/*
 * Supplies the column layout for the device parameter table. An iterator yields five columns in
 * display order: name, index, value, range info and description. It yields nothing at all for
 * aggregated parameter trees. The index column's header text is whatever string the factory was
 * constructed with.
 */
using System.Collections.Generic;
using Ralrarex.Common.Devices.DeviceMenu;
using Ralrarex.Visuals.UserControls.DeviceTable.Common;
using Column = Ralrarex.Visuals.UserControls.DeviceTable.Common.Column;

namespace Ralrarex.Visuals.UserControls.DeviceTable.Flex;

public class FlexDeviceTableColumnFactory : IDeviceTableColumnFactory
{
    private readonly string _indexColumnHeader;

    public FlexDeviceTableColumnFactory(string indexColumnHeader)
    {
        _indexColumnHeader = indexColumnHeader;
    }

    public IEnumerable<Column> CreateParameterColumns(MenuTreeType menuTreeType)
    {
        // For aggregated parameter trees, yield break ends the sequence before any column is
        // produced, so the caller receives an empty enumeration.
        if (menuTreeType == MenuTreeType.AggregatedParameter)
        {
            yield break;
        }

        yield return Column.CreateTemplated("Name").WithWidth("186");

        // The index column is given two instances of the same converter type, and only the second
        // has ToolTip set.
        yield return Column
            .CreateCustom(_indexColumnHeader,
                new ViewModelToIndexConverter(),
                new ViewModelToIndexConverter {ToolTip = true})
            .WithMinWidth(80)
            .WithWidth("110");

        yield return Column.CreateTemplated("Value").WithWidth("288");

        yield return Column.CreateTemplated("RangeInfo").WithWidth("90");

        yield return Column
            .CreateSimple("DESCRIPTION", "Description")
            .WithMinWidth(100)
            .WithWidth("300");
    }
}
