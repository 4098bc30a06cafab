/*
 * Supplies the info panel data for a CAN interface item, and the panel is tied only to the CAN
 * connection topology document. When the selection changes, UpdateCurrentItem lets the base class
 * handle the new item first. If the current item's model is an ICanInterface, it then copies the
 * hardware and firmware versions and the names into bindable properties. It finally refreshes
 * every binding.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.Can;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Plugins.AddOns.Connectivity.Docs;
using Ralrarex.Plugins.AddOns.Connectivity.Groups.Master;
using Ralrarex.Visuals.UserControls.ViewModels;
using Caliburn.Micro;

namespace Ralrarex.Plugins.AddOns.Connectivity.Groups.Can
{
    /// <summary>
    /// The CAN interface info view model.
    /// </summary>
    public class CanInfoViewModel : MasterInfoViewModelBase
    {
        /// <summary>
        /// Backing field for HardwareVersion, filled only from an ICanInterface in
        /// UpdateCurrentItem.
        /// </summary>
        private string _hardwareVersion;

        /// <summary>
        /// Initializes a new instance of the <see cref="CanInfoViewModel"/> class.
        /// </summary>
        /// <param name="deviceManager">The device manager.</param>
        /// <param name="coreServices">The core services.</param>
        /// <param name="itemSelectorNavigator">The item selector navigator.</param>
        public CanInfoViewModel(IDeviceManager deviceManager, ICoreServices coreServices, IItemSelectorNavigator itemSelectorNavigator)
            : base(deviceManager, coreServices, itemSelectorNavigator)
        {
        }

        /// <inheritdoc cref="ICanInterface.HardwareVersion"/>
        public string HardwareVersion
        {
            get { return _hardwareVersion; }
            set
            {
                // Caliburn.Micro's Set stores the value and raises a change notification only when
                // it differs.
                Set(ref _hardwareVersion, value, nameof(HardwareVersion));
            }
        }

        /// <inheritdoc/>
        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            // The decision depends only on the document type, and the item argument is not
            // consulted.
            return doc is CanConnectionTopologyDocViewModel;
        }

        /// <inheritdoc/>
        public override void UpdateCurrentItem(IItemModelContainer item)
        {
            // The base call runs first, so the checks below read CurrentItem after it has handled
            // the new item.
            base.UpdateCurrentItem(item);

            if (CurrentItem?.ItemModel is ICanInterface canInterface)
            {
                HardwareVersion = canInterface.HardwareVersion;
                FirmwareVersion = canInterface.FirmwareVersion;
                NameVm.DefaultText = canInterface.Identity.Name;
                NameVm.SetText(_coreServices.NameService.GetName(canInterface), false);
            }

            // Raises a notification for all properties, which also happens when the item is not a
            // CAN interface.
            Refresh();
        }
    }
}
