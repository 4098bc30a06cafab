/*
 * Defines the J1939 parameter table: which columns appear, how range info is computed, and three
 * value converters for the address and storage columns. The column set grows with the Advanced
 * flag of MenuTreeType. Name, Value and Description appear whenever the type is not None, while
 * Advanced adds the address and storage columns before Value and the range column after it. The
 * converters receive the row view model itself, not a property of it, and return null for anything
 * of the wrong type.
 */
using System;
using System.Collections.Generic;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.DeviceMenu;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.MetaData;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.Signals;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.Converters;
using Ralrarex.Visuals.UserControls.DeviceTable.Common;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.ChangeTracking;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors.DisplayFormat;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.Ranges;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.ViewModels;
using Access = Ralrarex.Common.Import.DataItem.Access;
using StorageClass = Ralrarex.Common.Import.DataItem.StorageClass;

namespace Ralrarex.Visuals.UserControls.DeviceTable.J1939
{
    public class J1939DeviceTableColumnFactory : IDeviceTableColumnFactory
    {
        public IEnumerable<Column> CreateParameterColumns(MenuTreeType menuTreeType)
        {
            if (menuTreeType == MenuTreeType.None)
            {
                yield break;
            }

            yield return Column.CreateTemplated("Name").WithWidth("220");

            // HasFlag means MenuTreeType is combined as flags; the check is repeated below because
            // Value sits between the two advanced groups.
            if (menuTreeType.HasFlag(MenuTreeType.Advanced))
            {
                yield return Column.CreateCustom("ADDRESS", new ViewModelToJ1939IndexConverter(), null).WithWidth("80");
                yield return Column.CreateCustom("STORAGE", new ViewModelToJ1939StorageConverter(), new ViewModelToJ1939StorageToolTipConverter()).WithWidth("60");
            }

            yield return Column.CreateTemplated("Value").WithWidth("288");

            if (menuTreeType.HasFlag(MenuTreeType.Advanced))
            {
                yield return Column.CreateTemplated("RangeInfo").WithWidth("90");
            }

            yield return Column.CreateSimple("DESCRIPTION", "Description").WithMinWidth(100).WithWidth("300");
        }
    }

    public class J1939TableItemFactory : TableItemFactory
    {
        /// <summary>
        /// Both the busy indicator and the context item providers go to the base as null, whatever
        /// the caller has.
        /// </summary>
        public J1939TableItemFactory(ITableVariableProvider variableProvider, ISensor sensor, IPinningContext pinningContext,
            IChangeTrackerManager changeTrackerManager, INotificationService notificationService, IClipboard clipboard,
            IDeviceTableColumnFactory deviceTableColumnFactory,
            bool hasDevice = true)
            : base(variableProvider, sensor, pinningContext, changeTrackerManager, notificationService, clipboard, deviceTableColumnFactory, null, hasDevice, null)
        {
        }

        /// <summary>
        /// Range info comes from the variable, its display format and the unit metadata of the menu
        /// item; the dataItem argument is not used.
        /// </summary>
        protected override RangeInfo GetRangeInfo(ISensorVariable variable, IMenuItem menuItem, IDataItem dataItem, IDisplayFormatHandler displayFormatHandler) =>
            RangeInfoHelper.GetRangeInfo(variable, displayFormatHandler, menuItem.GetMetaDataValue<UnitMetaData, IUnit>());
    }

    public class ViewModelToJ1939IndexConverter : ValueConverterBase
    {
        public override object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is not IHaveDataItem iHaveDataItem)
                return null;

            // Shows IndexMetaData as uppercase hex, e.g. index 1234 becomes "0x4D2".
            return $"0x{iHaveDataItem.Item.GetValue<IndexMetaData, int>():X}";
        }
    }

    public class ViewModelToJ1939StorageConverter : ValueConverterBase
    {
        public override object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only parameter rows get a storage label; any other value leaves the cell empty.
            if (value is not IParameterViewModel iHaveDataItem)
                return null;

            return StorageClassToShortName(iHaveDataItem.Item);
        }

        private string StorageClassToShortName(IDataItem item)
        {
            // A storage class is shown only for read-write items; any other access right shows
            // "-".
            if (item.AccessRights != Access.ReadWrite)
                return "-";

            var storageClass = item.GetValue<StorageClassMetaData, StorageClass>();
            // Maps each known storage class to the short code that the tooltip explains; an
            // unlisted value throws ArgumentOutOfRangeException.
            return storageClass switch
            {
                StorageClass.Undefined => "?",
                StorageClass.Volatile => "V",
                StorageClass.NonVolatile => "NVC",
                StorageClass.NonVolatileReset => "NVR",
                StorageClass.NonVolatileBuffered => "NVB",
                _ => throw new ArgumentOutOfRangeException(nameof(storageClass), storageClass, null)
            };
        }
    }

    public class ViewModelToJ1939StorageToolTipConverter : ValueConverterBase
    {
        public override object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Every parameter row gets the same legend text; the value is checked only for its
            // type.
            if (value is not IParameterViewModel)
                return null;

            return GetStorageClassToolTip();
        }

        private string GetStorageClassToolTip()
        {
            return "V: SPN is volatile, takes effect immediately after write and will assume the default value after a power cycle\r\n" +
                "NVC: SPN is stored to non-volatile memory and takes effect immediately after write\r\n" +
                "NVR: SPN is stored to non-volatile memory and takes effect only after a power cycle\r\n" +
                "NVB: SPN is volatile, takes effect immediately after write. The current value can be set as default \r\nusing the button \"Save customer values\"";
        }
    }
}
