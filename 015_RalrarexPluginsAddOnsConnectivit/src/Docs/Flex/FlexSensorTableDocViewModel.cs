/*
 * Drives the Flex sensor table document for one IFlexSensor chosen in HandleCurrentItemChanged. It
 * feeds the base table with that sensor's menu, description, variable provider and sensor object.
 * Only the current sensor's SensorDisposingEvent is subscribed, and the subscription moves with
 * each change. When that event fires, the tabs are cleared.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.DeviceMenu;
using Ralrarex.Common.Flex.Devices;
using Ralrarex.Common.Flex.Utils;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.AddOns.Connectivity.Pages;
using Ralrarex.Visuals.UserControls.DeviceTable.Common;
using Ralrarex.Visuals.UserControls.DeviceTable.Flex;
using Ralrarex.Visuals.UserControls.DeviceTable.Flex.ViewModels;
using System;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.Flex
{
    public class FlexSensorTableDocViewModel : FlexTableDocBaseViewModel, IDisposable
    {
        private readonly IDeviceMenuFactory _deviceMenuFactory;
        private IFlexSensor _device;

        public FlexSensorTableDocViewModel(IClipboard clipboard, INotificationService notificationService,
            IDeviceMenuFactory deviceMenuFactory) : base(clipboard, notificationService)
        {
            _deviceMenuFactory = deviceMenuFactory;
        }
        
        /// <summary>
        /// Reports true even before any sensor has been chosen.
        /// </summary>
        public override bool HasDevice => true;

        /// <summary>
        /// Detaches the handler and disposes the current sensor object itself; with no sensor
        /// chosen it does nothing.
        /// </summary>
        public void Dispose()
        {
            if (_device == null)
            {
                return;
            }

            _device.SensorDisposingEvent -= OnSensorDisposingEvent;
            _device.Dispose();
        }


        public override bool IsAssociatedWithItem(IAssociableItem item)
        {
            return item is FlexTablePage;
        }
        
        protected override DeviceUserMenu GetDeviceMenu()
        {
            return _deviceMenuFactory.CreateMenu(_device);
        }

        protected override RefreshNeeded HandleCurrentItemChanged(IItemModelContainer item)
        {
            // Returns No for a null item, a non-Flex model, or the sensor already shown, so
            // reselecting the same sensor does not rebuild the table.
            if (item?.ItemModel is not IFlexSensor sensor || _device == sensor)
            {
                return RefreshNeeded.No;
            }
            
            if(_device != null)
            {
                _device.SensorDisposingEvent -= OnSensorDisposingEvent;
            }

            _device = sensor;
            _device.SensorDisposingEvent += OnSensorDisposingEvent;

            return RefreshNeeded.Yes;
        }

        private void OnSensorDisposingEvent(object sender, EventArgs e)
        {
            ClearTabs();
        }

        protected override FlexDescription GetDeviceDescription()
        {
            return _device.Description;
        }

        protected override ISensor GetSensorForItemFactory(ITableVariableProvider variableProvider)
        {
            return _device;
        }

        /// <summary>
        /// Builds a new provider over the current sensor on each call.
        /// </summary>
        protected override ITableVariableProvider GetVariableProvider()
        {
            return new FlexTableVariableProvider(_device);
        }
    }
}
