/*
 * Turns a data item view model into display text. Items carrying variable address metadata use the
 * address formatter, records and arrays show nothing, and other items show their index and
 * subindex in hexadecimal.
 */
using System;
using System.Globalization;
using Ralrarex.Common.Flex.Devices;
using Ralrarex.Common.Flex.Devices.MetaData;
using Ralrarex.Common.Import.DataItem;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.Interfaces;

namespace Ralrarex.Visuals.UserControls.Shared
{
    public class ViewModelToIndexConverter : Converters.ValueConverterBase
    {
        /// <summary>
        /// Passed to the address formatter, so it affects only the variable address case.
        /// </summary>
        public bool ToolTip { get; set; }

        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Anything without a data item converts to null.
            if (!(value is IHaveDataItem dataItemVM)) return null;
            var vai = GetVariableAddressInfo(dataItemVM.Item);
            if (vai != null)
            {
                return VariableAddressFormatHelper.GetDisplayAddress(vai, ToolTip);
            }
            if (dataItemVM.Item.DataType == DataType.Record || dataItemVM.Item.DataType == DataType.Array)
            {
                return null;
            }
            // For example, Index 0x10 with subindex 3 gives "0010h-03".
            return $"{dataItemVM.Item.Index:X4}h-{dataItemVM.Item.GetSubIndex():X2}";
        }

        private VariableAddressInfo GetVariableAddressInfo(IDataItem dataItem)
        {
            return dataItem.GetValue<VariableAddressInfoMetaData, VariableAddressInfo>();
        }
    }
}
