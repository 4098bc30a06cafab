/*
 * Shows the NMT (network management) state of the selected CANopen device and sends it NMT
 * commands. On each item change it unsubscribes from the previous device's state-change event and
 * subscribes to the new one. The state text is refreshed on the UI thread whenever the device
 * reports a change. The command methods do nothing when no device is selected, and each one closes
 * the command popup.
 */
using System;
using Ralrarex.Common.Devices.CanOpen;
using Ralrarex.Common.Logging;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.Utils;
using Caliburn.Micro;

namespace Ralrarex.Visuals.UserControls.CanOpen
{
    public sealed class DeviceNmtViewModel : GroupContentViewModelBase
    {
        private string _currentNmtState;
        private bool _isPopupOpen;
        /// <summary>
        /// The service of the currently selected device, or null. Its NmtStateChanged event is
        /// subscribed only while it is held here.
        /// </summary>
        private INmtService _nmtService;
        private NmtState _nmtState;

        public DeviceNmtViewModel(int sortingIndex)
        {
            SortingIndex = sortingIndex;
        }

        public override string DisplayName => "Network Management";

        public bool IsPopupOpen
        {
            get => _isPopupOpen;
            set => Set(ref _isPopupOpen, value);
        }

        public NmtState NmtState
        {
            get => _nmtState;
            private set => Set(ref _nmtState, value);
        }

        /// <summary>
        /// Gets the description of the current nmt state.
        /// </summary>
        public string CurrentNmtState
        {
            get => _currentNmtState;
            private set => Set(ref _currentNmtState, value);
        }

        public override void UpdateCurrentItem(IItemModelContainer item)
        {
            base.UpdateCurrentItem(item);

            if (_nmtService != null)
            {
                // Unsubscribing first keeps the previous device from updating this view, and stops
                // handlers from piling up when the same device is selected again.
                _nmtService.NmtStateChanged -= NmtService_NmtStateChanged;
            }

            // Only a concrete CanOpenDevice with an NMT service is used; any other item clears
            // the service.
            if (item.ItemModel is CanOpenDevice { NmtService: not null } device)
            {
                _nmtService = device.NmtService;
                _nmtService.NmtStateChanged += NmtService_NmtStateChanged;
            }
            else
            {
                _nmtService = null;
            }

            // Sets the displayed state from the new device right away instead of waiting for its
            // next change event. With no service, the previous values are left as they are.
            UpdateNmtState();
        }

        public void StartNode()
        {
            // Each command is skipped when no service is attached, but the popup still closes.
            _nmtService?.StartNode();
            IsPopupOpen = false;
        }

        public void EnterPreOperational()
        {
            _nmtService?.EnterPreOperational();
            IsPopupOpen = false;
        }

        public void StopNode()
        {
            _nmtService?.StopNode();
            IsPopupOpen = false;
        }

        public void ResetNode()
        {
            _nmtService?.ResetNode();
            IsPopupOpen = false;
        }

        public void ResetCommunication()
        {
            _nmtService?.ResetCommunication();
            IsPopupOpen = false;
        }

        /// <summary>
        /// Event handler method for <see cref="INmtService.NmtStateChanged"/>.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event args.</param>
        private void NmtService_NmtStateChanged(object sender, EventArgs e)
        {
            // The event may be raised off the UI thread, so the bound properties are set through
            // the UI dispatcher.
            Execute.OnUIThread(UpdateNmtState);
        }

        private void UpdateNmtState()
        {
            if (_nmtService == null)
            {
                return;
            }

            NmtState = _nmtService.NmtState;
            // The displayed text is the state's description rather than its enum name.
            CurrentNmtState = _nmtService.NmtState.GetDescription();
        }
    }
}
