using Ralrarex.Common.Devices;
using Ralrarex.Common.Flex.Devices;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Plugins.AddOns.Connectivity.Docs.Flex;
using Ralrarex.Plugins.AddOns.Connectivity.Groups.Master;
using Ralrarex.Visuals.UserControls.ViewModels;

namespace Ralrarex.Plugins.AddOns.Connectivity.Groups.Flex;

/// <summary>
/// Flex Master info view model class.
/// </summary>
public class FlexMasterInfoViewModel : MasterInfoViewModelBase
{
    private IFlexMaster _master;

    /// <summary>
    /// Initializes a new instance of the <see cref="FlexMasterInfoViewModel"/> class.
    /// </summary>
    /// <param name="deviceManager">The device manager.</param>
    /// <param name="coreServices">The core services.</param>
    /// <param name="itemSelectorNavigator">The item selector navigator.</param>
    public FlexMasterInfoViewModel(IDeviceManager deviceManager, ICoreServices coreServices, IItemSelectorNavigator itemSelectorNavigator)
        : base(deviceManager, coreServices, itemSelectorNavigator) { }

    /// <summary>
    /// Gets the sorting index of the group.
    /// If IsUserDefinedSorting equals True, this property value will be taken into consideration while sorting the groups.
    /// Otherwise groups would be sorted alphabetically and this property value will be ignored.
    /// </summary>
    public override int SortingIndex => 0;

    /// <summary>
    /// Checks if this group is associated with the specified item in the workspace explorer, 
    /// so that the group content can be displayed when the specified item is set as current item.
    /// </summary>
    /// <param name="item">The item to check.</param>
    /// <param name="doc">The document view model.</param>
    public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
    {
        // Association depends only on the open document, not on the item, so the panel shows
        // whenever a flex master document is open.
        return doc is FlexMasterDocViewModel;
    }

    public override void UpdateCurrentItem(IItemModelContainer item)
    {
        base.UpdateCurrentItem(item);

        // Any other item leaves the previous fields and _master as they were; only the refresh
        // below runs.
        if (CurrentItem?.ItemModel is IFlexMaster m)
        {
            _master = m;

            // If Identity is not a FlexMasterIdentity, serial number, firmware version and default
            // name all become null.
            var id = m.Identity as FlexMasterIdentity;
            SerialNumber = id?.MasterInfo.SerialNumber;
            FirmwareVersion = id?.MasterInfo.Version;
            NameVm.DefaultText = id?.Name;
            // The displayed name comes from the name service; the identity name serves only as the
            // default text.
            NameVm.SetText(_coreServices.NameService.GetName(_master), false);
        }

        this.Refresh();
    }
}
