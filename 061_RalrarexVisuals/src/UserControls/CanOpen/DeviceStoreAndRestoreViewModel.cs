/*
 * Lists store and restore buttons for each parameter block of the selected CANopen device's
 * storage handler. Each block gets exactly one store button and one restore button. Their types
 * depend on whether the block saves by itself, saves on command, or can be restored. Both lists
 * are rebuilt on every item change. Visibility can also follow the selected tab, through the
 * conditions passed in.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Ralrarex.Common.Devices.CanOpen;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Caliburn.Micro;

namespace Ralrarex.Visuals.UserControls.CanOpen
{
    public sealed class DeviceStoreAndRestoreViewModel : GroupContentViewModelBase, IDependOnSelectedTab
    {
        private readonly ICoreServices _coreServices;
        /// <summary>
        /// Null when no conditions were given; SetTab then leaves visibility alone.
        /// </summary>
        private readonly IsAssociatedTabCondition[] _isAssociatedTabConditions;
        private IDeviceStorageHandler _deviceStorageHandler;

        public DeviceStoreAndRestoreViewModel(
            ICoreServices coreServices,
            int sortingIndex,
            IEnumerable<IsAssociatedTabCondition> isAssociatedWithTab)
        {
            _coreServices = coreServices;
            SortingIndex = sortingIndex;

            if (isAssociatedWithTab != null)
            {
                _isAssociatedTabConditions = isAssociatedWithTab.ToArray();
            }
        }

        public override string DisplayName => "Store & Restore";

        public ObservableCollection<PropertyChangedBase> StoreButtons { get; set; } = new();

        public ObservableCollection<PropertyChangedBase> RestoreButtons { get; set; } = new();

        /// <summary>
        /// Gets or sets the device storage handler containing parameter blocks for storage and restore.
        /// </summary>
        public IDeviceStorageHandler DeviceStorageHandler
        {
            get => _deviceStorageHandler;
            set => Set(ref _deviceStorageHandler, value);
        }

        public void SetTab(ITabItem tab)
        {
            if (_isAssociatedTabConditions == null)
            {
                return;
            }

            // The panel is shown only if at least one condition matches the tab. An empty
            // condition set hides it.
            IsVisible = _isAssociatedTabConditions.Any(f => f.IsAssociatedWith(tab));
        }

        public override void UpdateCurrentItem(IItemModelContainer item)
        {
            base.UpdateCurrentItem(item);

            // Both lists are emptied first, so an item without a storage handler ends up with no
            // buttons.
            StoreButtons.Clear();
            RestoreButtons.Clear();

            if (item.ItemModel is CanOpenDevice canOpenDevice && canOpenDevice.StorageHandler != null)
            {
                DeviceStorageHandler = canOpenDevice.StorageHandler;
                // Blocks are added in this fixed order (all, communication, application,
                // manufacturer), and missing blocks are skipped. The two lists therefore stay
                // paired by position.
                AddStorageViewModel(canOpenDevice.StorageHandler.AllParameters, canOpenDevice);
                AddStorageViewModel(canOpenDevice.StorageHandler.CommunicationParameters, canOpenDevice);
                AddStorageViewModel(canOpenDevice.StorageHandler.ApplicationParameters, canOpenDevice);
                AddStorageViewModel(canOpenDevice.StorageHandler.ManufacturerParameters, canOpenDevice);
            }
        }

        private void AddStorageViewModel(IParameterBlock parameterBlock, ICanOpenDevice canOpenDevice)
        {
            if (parameterBlock == null)
            {
                return;
            }

            // A block that saves by itself takes precedence over one that saves on command. A
            // block that does neither still gets a placeholder, so every block keeps one store
            // entry.
            if (parameterBlock.SavesAutonomously)
            {
                StoreButtons.Add(new StoreAutonomouslyViewModel(parameterBlock));
            }
            else if (parameterBlock.SavesOnCommand)
            {
                StoreButtons.Add(new StoreOnCommandViewModel(parameterBlock, _coreServices.NotificationService));
            }
            else
            {
                StoreButtons.Add(new StoreNotSupportedViewModel(parameterBlock));
            }

            if (parameterBlock.CanRestore)
            {
                // Restoring also receives the device's NMT service alongside the notification
                // service and window manager.
                var restoreViewModel = new RestoreOnCommandViewModel(
                    parameterBlock, _coreServices.NotificationService, _coreServices.WindowManager, canOpenDevice.NmtService);

                RestoreButtons.Add(restoreViewModel);
            }
            else
            {
                RestoreButtons.Add(new RestoreNotSupportedViewModel(parameterBlock));
            }
        }
    }
}
