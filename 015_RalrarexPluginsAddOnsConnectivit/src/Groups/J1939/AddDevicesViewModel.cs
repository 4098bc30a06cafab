/*
 * Offers a fixed list of J1939 source addresses for this tool and switches the J1939 channel
 * manager of the selected CAN channel online or offline. The constructor fills the list and
 * preselects the address stored in the J1939 configuration, using 0xF8 when the stored value is
 * zero. UpdateCurrentItem has to see a CAN channel item before GoOnline or GoOffline can work,
 * because they use the channel manager it fetches. Until then CanGoOnline and CanGoOffline are
 * both false. A successful GoOnline writes the address it used back into the configuration.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Ralrarex.Common.Configuration;
using Ralrarex.Common.Devices.Can;
using Ralrarex.Common.ErrorHandling;
using Ralrarex.Common.J1939.Device;
using Ralrarex.Common.J1939.Device.Interfaces;
using Ralrarex.Common.J1939.Device.PersistentStorage;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.AddOns.Connectivity.Docs.Can;
using Ralrarex.Plugins.AddOns.Connectivity.Docs;

namespace Ralrarex.Plugins.AddOns.Connectivity.Groups.J1939
{
    public class AddDevicesViewModel : GroupContentViewModelBase
    {
        private const byte DefaultOwnAddress = 0xF8;
        private readonly IConfigurationService _configurationService;
        private readonly IJ1939DeviceManager _j1939DeviceManager;
        private readonly Common.Notifications.INotificationService _notificationService;
        private IJ1939ChannelManager? _j1939ChannelManager;
        private string? _selectedItem;

        private readonly string[] _dropDownItems =
            {
                "0xF8",
                "0xF9",
                "0xFA",
                "0xFB",
                "0xFC",
                "0xFD"
            };

        public ObservableCollection<string> AddressDropDownItems { get; } = new();

        public AddDevicesViewModel(IJ1939DeviceManager j1939DeviceManager, IConfigurationService configurationService, Common.Notifications.INotificationService notificationService)
        {
            _j1939DeviceManager = j1939DeviceManager;
            _configurationService = configurationService;
            _notificationService = notificationService;
            AddressDropDownItems.AddValidRange(_dropDownItems);
            var config = _configurationService.GetConfig<J1939Configuration>();
            // A stored zero counts as unset and is replaced by 0xF8 in the config object only;
            // SetConfig is not called here.
            if (config.ServiceToolAddress == 0)
            {
                config.ServiceToolAddress = DefaultOwnAddress;
            }
            
            // Format X gives uppercase hex without padding, so 248 becomes "0xF8" and matches a
            // list entry; a stored address outside the list, such as 0x10, finds no match and
            // SelectedItem stays null.
            SelectedItem = AddressDropDownItems.FirstOrDefault(x => x.Equals($"0x{config.ServiceToolAddress:X}"));
        }

        public string? SelectedItem
        {
            get => _selectedItem;
            set => Set(ref _selectedItem, value);
        }

        public override int SortingIndex => 3;

        public override string DisplayName => "Connect to SAE J1939 bus";

        public bool CanGoOnline
        {
            // The property pattern is false while no channel manager has been set, so neither
            // action is offered before a CAN channel is selected.
            get => _j1939ChannelManager is {IsOnline: false};
        }

        public bool CanGoOffline
        {
            get => _j1939ChannelManager is {IsOnline: true};
        }

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            // The group is associated only with J1939 documents and CAN channel topology
            // documents; the item itself is not checked.
            if (doc is not J1939DocViewModel and not CanChannelTopologyDocViewModel)
            {
                return false;
            }

            return true;
        }

        public override void UpdateCurrentItem(IItemModelContainer item)
        {
            base.UpdateCurrentItem(item);
            // Items that are not CAN channels leave the previously fetched channel manager in
            // place.
            if (item.ItemModel is not ICanChannel channel)
            {
                return;
            }

            _j1939ChannelManager = _j1939DeviceManager.GetChannelManagerForChannel(channel);
            Refresh();
        }

        public async void GoOnline()
        {
            // Strips the "0x" prefix and parses the rest as base 16, so "0xFA" gives 250.
            byte addressToUse = Convert.ToByte(SelectedItem.Replace("0x", ""), 16);
            try
            {
                await _j1939ChannelManager.GoOnline(addressToUse);

                // The address is stored only after GoOnline returned without throwing, so a failed
                // attempt keeps the previously stored address.
                var config = _configurationService.GetConfig<J1939Configuration>();
                config.ServiceToolAddress = addressToUse;
                _configurationService.SetConfig(config);

                Refresh();
            }
            catch (Exception e)
            {
                // As an async void method this has no caller to rethrow to, so failures of going
                // online or saving the configuration are reported here as an error notification.
                _notificationService.NotifyError("Failed to connect to SAE J1939 bus", "Failed to initialize SAE J1939 protocol.\n" + e.Message);
            }
        }

        public async void GoOffline()
        {
            await _j1939ChannelManager.GoOffline();
            // Refresh lets the view pick up the new online state behind CanGoOnline and
            // CanGoOffline.
            Refresh();
        }
    }
}
