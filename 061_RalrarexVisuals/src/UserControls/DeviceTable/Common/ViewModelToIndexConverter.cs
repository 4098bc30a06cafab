/*
 * Converts a row's view model into its address text for the device table, returning null for
 * anything that does not expose a data item. Address metadata, when present, is formatted by
 * VariableAddressFormatHelper. ToolTip is passed through to that helper.
 */
using System.Globalization;
using Ralrarex.Common.Flex.Devices;
using Ralrarex.Common.Flex.Devices.MetaData;
using Ralrarex.Common.Import.DataItem;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.Interfaces;
using Ralrarex.Visuals.Converters;

namespace Ralrarex.Visuals.UserControls.DeviceTable.Common;

public class ViewModelToIndexConverter : ValueConverterBase
{
    public bool ToolTip { get; set; }

    public override object Convert(object value, System.Type targetType, object parameter, CultureInfo culture)
    {
        if (value is not IHaveDataItem haveDataItem)
        {
            return null;
        }

        var variableAddressInfo = GetVariableAddressInfo(haveDataItem.Item);

        if (variableAddressInfo != null)
        {
            return VariableAddressFormatHelper.GetDisplayAddress(variableAddressInfo, ToolTip);
        }

        // Items without address metadata show index and sub-index in hex, e.g. index 0x2000 with
        // sub-index 3 gives "2000h-03"; integer arrays show nothing.
        if (haveDataItem.Item.DataType == DataType.UIntegerArray || haveDataItem.Item.DataType == DataType.IntegerArray)
        {
            return null;
        }

        return $"{haveDataItem.Item.Index:X4}h-{haveDataItem.Item.GetSubIndex():X2}";
    }

    private VariableAddressInfo GetVariableAddressInfo(IDataItem dataItem)
    {
        return dataItem.GetValue<VariableAddressInfoMetaData, VariableAddressInfo>();
    }
}
