/*
 * Shows one connection history entry as a tree item, copying name, unique name, connection type
 * and timestamp from the record at construction. Its text comes from the name service and follows
 * renames through RenameEvent until Dispose unsubscribes.
 */
using System;
using System.Globalization;
using System.Linq;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.J1939.Device;
using Ralrarex.Common.PluginInterfaces.IoLinkMaster;
using Ralrarex.Common.Services.Names;
using Ralrarex.Visuals.UserControls.ViewModels;

namespace Ralrarex.Plugins.AddOns.Connectivity.ItemSelector
{
    public class HistoryItem : ItemSelectorIconStringViewModel, IDisposable
    {
        private readonly ICoreServices _coreServices;

        public HistoryItem(ConnectionHistoryItem connectionHistoryItem, ICoreServices coreServices) : base(connectionHistoryItem, string.Empty, coreServices.ResourceManager)
        {
            _coreServices = coreServices;
            DeviceName = connectionHistoryItem.DeviceName;
            DeviceUniqueName = connectionHistoryItem.DeviceUniqueName;
            // When the record has no connection parameters, the type text falls back to Usb.
            ConnectionTypeText = connectionHistoryItem.ConnectionParameters?.ConnectionType.ToString() ?? ConnectionType.Usb.ToString();
            LastConnected = connectionHistoryItem.TimeStamp.ToString(CultureInfo.CurrentUICulture);
            // The unique name is the lookup key, and the record's device name is the fallback
            // text.
            Text = _coreServices.NameService.GetName(DeviceUniqueName, DeviceName);
            ToolTipText = ItemSelectorUtils.CreateTooltip(DeviceName,
     DeviceUniqueName, connectionHistoryItem.ConnectionParameters,
     connectionHistoryItem.TimeStamp.ToString(CultureInfo.CurrentUICulture));

            // An ordinal, case-sensitive substring match on the factory name picks the CAN
            // interface icon, and every other factory gets the master icon.
            var deviceIcon = connectionHistoryItem.DeviceFactoryName.Contains("Ixxat") ? "Icon_CanInterface" : "Icon_Master";

            SetDeviceDisplayIcons(deviceIcon, $"{deviceIcon}Active", "ConnectivityPlugin");

            _coreServices.NameService.RenameEvent += NameServiceOnRenameEvent;
        }

        public string DeviceName { get; }

        public string DeviceUniqueName { get; }

        public string ConnectionTypeText { get; set; }

        public string LastConnected { get; }

        public void Dispose()
        {
            _coreServices.NameService.RenameEvent -= NameServiceOnRenameEvent;
        }

        private void NameServiceOnRenameEvent(object sender, RenameEventArgs e)
        {
            if (DeviceUniqueName == e.Id)
            {
                // An empty or null new name resets the text to the device name stored in the
                // record.
                if (string.IsNullOrEmpty(e.Name))
                {
                    Text = DeviceName;
                }
                else
                {
                    Text = e.Name;
                }
            }
        }
    }
}
