/*
 * Shows and edits the mode of each port of an online IO-Link master whose first port API supports
 * port mode configuration. Initialize rebuilds PortConfigurationItems from the master's ports when
 * the current item changes or when the master enters or leaves Online. Each item's PropertyChanged
 * handler writes that item's mode to the device. If the write is refused or fails, the device
 * configuration is read back into the item. While the view is active, PortModeChanged events from
 * ports update the items. Handlers are detached around programmatic item updates so those updates
 * do not cause writes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.ErrorHandling;
using Ralrarex.Common.IoLink.JsonIntegration.IoLinkMasters;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Plugins.AddOns.Connectivity.Docs;
using Caliburn.Micro;
using MoreLinq.Extensions;

namespace Ralrarex.Plugins.AddOns.Connectivity.Groups.Master
{
    public class PortConfigurationViewModel : GroupContentViewModelBase
    {
        private readonly INotificationService _notificationService;
        /// <summary>
        /// Guards clearing, filling and snapshotting of PortConfigurationItems.
        /// </summary>
        private readonly object _portConfigItemsLock = new();
        private IIoLinkMaster _ioLinkMaster;

        public PortConfigurationViewModel(INotificationService notificationService)
        {
            _notificationService = notificationService;
            PortConfigurationItems = new ObservableCollection<PortConfigurationItem>();
        }

        public ObservableCollection<PortConfigurationItem> PortConfigurationItems { get; }

        public override string DisplayName => "IO-Link Port Configuration";

        public override int SortingIndex => 2;

        /// <summary>
        /// With no items, All returns true, so the text reads "Deactivate ports".
        /// </summary>
        public string SetAllButtonText => (AllPortsIoLinkAutostart() ? "Deactivate" : "Activate") + " ports";
        public bool IsSetAllPortsVisible { get; private set; }

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            // Only masters whose first port API can configure port modes get this group.
            return doc is MasterConnectionTopologyDocViewModel && CanConfigurePortMode(item);
        }

        public override void Dispose()
        {
            base.Dispose();
            // Dispose clears the items and removes the state handler; the port mode handlers are
            // removed by OnDeactivateAsync.
            ClearData();
            if (_ioLinkMaster != null)
            {
                _ioLinkMaster.StateChanged -= IoLinkMaster_StateChanged;
            }
        }
        
        public override void UpdateCurrentItem(IItemModelContainer item)
        {
            base.UpdateCurrentItem(item);
            Initialize();
        }

        public async Task SetAllPorts()
        {
            // Toggles every port: if all already use IoLinkAutostart they go to
            // Deactivated, otherwise all go to IoLinkAutostart.
            await SetModeForAllPorts(AllPortsIoLinkAutostart() ? PortModeConfiguration.Deactivated : PortModeConfiguration.IoLinkAutostart);
            // After a toggle the mix of modes may have changed, so the button text is
            // re-evaluated.
            NotifyOfPropertyChange(nameof(SetAllButtonText));
        }

        protected override async Task OnActivateAsync(CancellationToken cancellationToken)
        {
            // Port mode events are subscribed only while active; Initialize also subscribes when
            // it switches masters while active.
            ConnectEvents();
            await base.OnActivateAsync(cancellationToken);
        }

        protected override async Task OnDeactivateAsync(bool close, CancellationToken cancellationToken)
        {
            ClearData();
            DisconnectEvents();
            await base.OnDeactivateAsync(close, cancellationToken);
        }

        private IEnumerable<PortConfigurationItem> GetPortConfigurationItems()
        {
            lock (_portConfigItemsLock)
            {
                // ToArray returns a snapshot, so callers can iterate and await while the
                // collection is cleared or refilled.
                return PortConfigurationItems.ToArray();
            }
        }

        private bool CanConfigurePortMode(IItemModelContainer item)
        {
            if (item.ItemModel is IIoLinkMaster ioLinkMaster)
            {
                // Only the first port is checked; a master with no ports gives false.
                return ioLinkMaster.Ports.FirstOrDefault()?.PortApi is ICanConfigurePortMode;
            }
            return false;
        }

        private void ClearData()
        {
            lock (_portConfigItemsLock)
            {
                // Handlers are detached before clearing so discarded items cannot trigger device
                // writes.
                PortConfigurationItems.ForEach(x => x.PropertyChanged -= PortConfigurationItem_PropertyChanged);
                PortConfigurationItems.Clear();
            }
        }

        private void Initialize()
        {
            ClearData();
            // When the master is replaced, the previous master's StateChanged and port-mode
            // handlers are removed.
            var master = CurrentItem?.ItemModel as IIoLinkMaster;
            // For the same master the existing port mode subscriptions are kept.
            if (!ReferenceEquals(master, _ioLinkMaster))
            {
                if (_ioLinkMaster != null)
                {
                    _ioLinkMaster.StateChanged -= IoLinkMaster_StateChanged;
                }
                DisconnectEvents();
                _ioLinkMaster = master;
                if (IsActive)
                {
                    ConnectEvents();
                }
            }
            // The button stays hidden unless the master is online.
            IsSetAllPortsVisible = false;
            if (_ioLinkMaster is {State: IoLinkMasterState.Online})
            {
                lock (_portConfigItemsLock)
                {
                    // Removing before adding keeps a single subscription when Initialize runs
                    // repeatedly for the same master.
                    _ioLinkMaster.StateChanged -= IoLinkMaster_StateChanged;
                    _ioLinkMaster.StateChanged += IoLinkMaster_StateChanged;
                    IsSetAllPortsVisible = true;
                    AddPortConfigurations();
                }
            }

            Refresh();
        }

        private void IoLinkMaster_StateChanged(object? sender, IoLinkMasterStateChangedEventArgs e)
        {
            // Only transitions into or out of Online rebuild the list; changes between two
            // non-online states are ignored.
            if ((e.NewState == IoLinkMasterState.Online && e.OldState != IoLinkMasterState.Online) || (e.NewState != IoLinkMasterState.Online && e.OldState == IoLinkMasterState.Online))
            {
                // Rebuilding is marshalled to the UI thread because the collection is bound to the
                // view.
                Execute.OnUIThread(Initialize);
            }
        }

        private void AddPortConfigurations()
        {
            try
            {
                if (_ioLinkMaster is null)
                {
                    return;
                }

                // Each port is read from the device as it is added.
                _ioLinkMaster.Ports.ForEach(p => AddPortConfiguration(p.PortNumber, p.PortName, _ioLinkMaster));
            }
            catch (Exception e)
            {
                // If any port fails to read, the whole list is cleared and the button hidden, so a
                // partial list is not shown.
                PortConfigurationItems.ForEach(x => x.PropertyChanged -= PortConfigurationItem_PropertyChanged);
                PortConfigurationItems.Clear();
                IsSetAllPortsVisible = false;
                // The inner exception message is preferred when there is one.
                _notificationService.NotifyError("Failed to read port configuration", e.InnerException == null ? e.Message : e.InnerException.Message, new DisplayOptions(DisplayDuration.For30Seconds));
            }
        }

        private void ConnectEvents()
        {
            if (_ioLinkMaster is null)
            {
                return;
            }
            
            foreach (var port in _ioLinkMaster.Ports)
            {
                if (port.PortApi is ICanConfigurePortMode portApi)
                {
                    portApi.PortModeChanged += PortMode_OnPortModeChanged;
                }
            }
        }

        private void DisconnectEvents()
        {
            if (_ioLinkMaster is null)
            {
                return;
            }
            
            foreach (var port in _ioLinkMaster.Ports)
            {
                if (port.PortApi is ICanConfigurePortMode portApi)
                {
                    portApi.PortModeChanged -= PortMode_OnPortModeChanged;
                }
            }
        }

        private void PortMode_OnPortModeChanged(object? sender, EventArgs e)
        {
            // Only JsonPortApi senders are handled; they are matched to items by PortIndex against
            // PortNr.
            if (sender is not JsonPortApi portApi)
            {
                return;
            }

            var portConfigItem = GetPortConfigurationItems().FirstOrDefault(p => p.PortNr == portApi.PortIndex);
            if (portConfigItem != null)
            {
                // Copies the device's current mode into the matching item; ports without an item
                // are ignored.
                portConfigItem.ValuePortMode = portApi.GetPortConfiguration().PortMode;
            }
        }
        
        private void AddPortConfiguration(int portNr, string portName, IIoLinkMaster master)
        {
            var config = GetPortConfiguration(portNr, master);
            var portConfiguration = new PortConfigurationItem(portNr, $"Port {portName}:")
            {
                ValuePortMode = config.PortMode, Pin2Mode = config.Pin2Mode
            };
            // The handler is attached after the initial values are set, so building the item does
            // not write to the device.
            portConfiguration.PropertyChanged += PortConfigurationItem_PropertyChanged;
            PortConfigurationItems.Add(portConfiguration);
        }

        private void PortConfigurationItem_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (sender is not PortConfigurationItem item)
            {
                return;
            }

            var master = _ioLinkMaster;
            if (master is null)
            {
                return;
            }

            // Any property change writes both the item's mode and its Pin2 mode, using the master
            // captured at this moment.
            Execute.OnUIThreadAsync(() => TrySetPortConfiguration(item.PortNr, item, master));
        }

        private async Task TrySetPortConfiguration(int portNumber, PortConfigurationItem portConfigurationItem, IIoLinkMaster master)
        {
            try
            {
                // On success only the button text is refreshed. A false result or an exception
                // falls through to the read-back.
                if (await SetPortConfiguration(portNumber, portConfigurationItem.ValuePortMode, portConfigurationItem.Pin2Mode, master))
                {
                    NotifyOfPropertyChange(nameof(SetAllButtonText));
                    return;
                }
            }
            catch (Exception e)
            {
                _notificationService.NotifyError("Failed to set port configuration", e.InnerException == null ? e.Message : e.InnerException.Message, new DisplayOptions(DisplayDuration.For30Seconds));
            }

            // Rolls the item back to what the device reports.
            ReadBackPortConfigurationMode(portNumber, portConfigurationItem, master);
        }

        private void ReadBackPortConfigurationMode(int portNumber, PortConfigurationItem portConfigurationItem, IIoLinkMaster master)
        {
            // Detached during read-back so restoring the values does not start another write.
            portConfigurationItem.PropertyChanged -= PortConfigurationItem_PropertyChanged;
            var portConfig = GetPortConfiguration(portNumber, master);
            portConfigurationItem.ValuePortMode = portConfig.PortMode;
            portConfigurationItem.Pin2Mode = portConfig.Pin2Mode;
            portConfigurationItem.PropertyChanged += PortConfigurationItem_PropertyChanged;
        }

        private ICanConfigurePortMode? GetPortApi(int portIndex, IIoLinkMaster master)
        {
            // Returns null when no port has that number or its API lacks port mode support.
            return master.Ports.FirstOrDefault(x => x.PortNumber == portIndex)?.PortApi as ICanConfigurePortMode;
        }
        
        private PortConfiguration GetPortConfiguration(int portIndex, IIoLinkMaster master)
        {
            return GetPortApi(portIndex, master).GetPortConfiguration();
        }

        private async Task<bool> SetPortConfiguration(int portIndex, PortModeConfiguration portMode, Pin2Mode pin2Mode, IIoLinkMaster master)
        {
            // Only an unauthorized exception is turned into false plus a notification. Other
            // exceptions propagate: TrySetPortConfiguration catches them, while SetModeForAllPorts
            // passes them on to SetAllPorts.
            var result = true;
            try
            {
                var portApi = GetPortApi(portIndex, master);
                // A Pin2 mode not supported is sent explicitly as Pin2Mode.DigitalInput together with
                // IoLinkAutostart; in every other case only the port mode is written.
                if (portMode is PortModeConfiguration.IoLinkAutostart && pin2Mode is Pin2Mode.NotSupported)
                {
                    await portApi.SetPortConfiguration(new PortConfiguration(portMode, Pin2Mode.DigitalInput));
                }
                else
                {
                    await portApi.SetPortModeConfiguration(portMode);
                }
            }
            catch (IoLinkMasterUnauthorizedException exception)
            {
                result = false;
                _notificationService.NotifyError("Unauthorized access", exception.Message, new DisplayOptions(DisplayDuration.For30Seconds));
            }

            return result;
        }

        private async Task SetModeForAllPorts(PortModeConfiguration portModeConfiguration)
        {
            // The master is captured once, so replacing it midway does not send later ports to a
            // different master.
            var master = _ioLinkMaster;
            foreach (var portConfig in GetPortConfigurationItems())
            {
                // Ports already in the target mode are skipped.
                if (portConfig.ValuePortMode == portModeConfiguration)
                {
                    continue;
                }

                if (!await SetPortConfiguration(portConfig.PortNr, portModeConfiguration, portConfig.Pin2Mode, master))
                {
                    // Stops at the first refused port; ports changed before it keep their new
                    // mode.
                    return;
                }

                // Detached so updating the item does not write the same mode a second time.
                portConfig.PropertyChanged -= PortConfigurationItem_PropertyChanged;
                portConfig.ValuePortMode = portModeConfiguration;
                portConfig.PropertyChanged += PortConfigurationItem_PropertyChanged;
            }
        }
        
        private bool AllPortsIoLinkAutostart()
        {
            // An empty list gives true.
            return GetPortConfigurationItems().All(c => c.ValuePortMode == PortModeConfiguration.IoLinkAutostart);
        }
    }
}
