/*
 * Adapts the shared table item factory to flex devices. It passes null for two base constructor
 * arguments, takes value ranges from the unit stored in the menu item's metadata, and builds
 * command buttons as FlexButtonViewModel instances.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.DeviceMenu;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.MetaData;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.Signals;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.UserControls.DeviceTable.Common;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.ChangeTracking;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors.DisplayFormat;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.Ranges;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.ViewModels;
using Ralrarex.Visuals.UserControls.DeviceTable.Flex.ViewModels;

namespace Ralrarex.Visuals.UserControls.DeviceTable.Flex;

public class FlexTableItemFactory : TableItemFactory
{
    public FlexTableItemFactory(
        ITableVariableProvider variableProvider,
        ISensor sensor,
        IPinningContext pinningContext,
        IChangeTrackerManager changeTrackerManager,
        INotificationService notificationService,
        IClipboard clipboard,
        IDeviceTableColumnFactory deviceTableColumnFactory,
        bool hasDevice = true)
        : base(variableProvider, sensor, pinningContext, changeTrackerManager, notificationService, clipboard, deviceTableColumnFactory, null, hasDevice, null)
    {
    }

    protected override RangeInfo GetRangeInfo(ISensorVariable variable, IMenuItem menuItem, IDataItem dataItem, IDisplayFormatHandler displayFormatHandler)
    {
        // The menu item must implement IHaveMetaData or the cast throws InvalidCastException. The
        // data item is ignored; only the variable, the display format handler and the unit read
        // from metadata are used.
        return RangeInfoHelper.GetRangeInfo(variable, displayFormatHandler, ((IHaveMetaData)menuItem).GetMetaDataValue<UnitMetaData, IUnit>());
    }

    protected override IItemViewModel CreateButtonViewModel(CommandInfo commandInfo, ISensorVariable variable)
    {
        // Reuses the pinning context, device flag and notification service held by the base
        // factory.
        return new FlexButtonViewModel(commandInfo, variable, _pinningContext, _hasDevice, _notificationService);
    }
}
