/*
 * Lets the user choose a Flex device type and connection type for a Flex master that is not
 * directly connected, then connect a sensor through that master. UpdateCurrentItem binds to the
 * current master and subscribes to its state events. Activation also subscribes to sub-device
 * changes, builds the device list and restores the last saved choice from configuration;
 * deactivation saves that choice back. AddFlexDevice runs the connect on a background task and
 * marks a search as running, which turns selection off. On success it navigates to the new sensor.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Flex.Devices;
using Ralrarex.Common.PluginInterfaces;
using Caliburn.Micro;
using Ralrarex.Common.Configuration;
using Ralrarex.Common.Flex.DeviceDescription;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Plugins.AddOns.Connectivity.Configuration;
using Ralrarex.Plugins.AddOns.Connectivity.Docs.Flex;
using Ralrarex.Visuals.UserControls.ViewModels;
using Ralrarex.Common.Utils;
using System.Collections.ObjectModel;
using ConnectionDescription = Ralrarex.Common.Flex.DeviceDescription.ConnectionDescription;

namespace Ralrarex.Plugins.AddOns.Connectivity.Groups.Flex
{
	public class AddDevicesViewModel : GroupContentViewModelBase
	{
		private readonly IConfigurationService _configurationService;
		private readonly IFlexDescriptionManager _flexDescriptionManager;
		private readonly IFlexDeviceManager _flexDeviceManager;
		private readonly IItemSelectorNavigator _navigator;
		private IFlexMaster _flexMaster;
		private bool _isSearching;
		/// <summary>
		/// True when the master reports any sub-device; UpdateConnectionState recomputes it, and
		/// while it is true selection is off and the button reads "Connected".
		/// </summary>
		public bool _isSensorConnected;
		private FlexDeviceTypeViewModel _selectedFlexDevice; 

		public AddDevicesViewModel(IFlexDeviceManager flexDeviceManager, IItemSelectorNavigator navigator, IFlexDescriptionManager flexDescriptionManager, IConfigurationService configurationService)
		{
			_flexDeviceManager = flexDeviceManager;
			_navigator = navigator;
			_flexDescriptionManager = flexDescriptionManager;
			_configurationService = configurationService;
		}

		public ObservableCollection<FlexDeviceTypeViewModel> FlexDevices { get; set; } = new ObservableCollection<FlexDeviceTypeViewModel>();

		public FlexDeviceTypeViewModel SelectedFlexDevice
		{
			get => _selectedFlexDevice;
			set
			{
				Set(ref _selectedFlexDevice, value, "SelectedFlexDevice");
				NotifyOfPropertyChange("SelectedFlexDevice");
			}
		}

		public override int SortingIndex => 5;
		public override string DisplayName => "Flex Device";
		/// <summary>
		/// With no master bound, the null-conditional comparison gives false, so selection stays
		/// off until a master is set.
		/// </summary>
		public bool DeviceSelectionEnabled => !_isSensorConnected && !_isSearching && _flexMaster?.State == DeviceState.Online;

		public string ConnectText => !_isSensorConnected ? "Connect" : "Connected";

		public bool IsConnectButtonEnabled => SelectedFlexDevice != null && DeviceSelectionEnabled;

		public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
		{
			// A non-master item yields null, which is not equal to false, so the group is hidden
			// for it as well as for directly connected masters.
			return doc is FlexMasterDocViewModel && (item.ItemModel as IFlexMaster)?.DirectlyConnected == false;
		}

		public override void UpdateCurrentItem(IItemModelContainer item)
		{
			base.UpdateCurrentItem(item);

			// Detach from the previous master before rebinding so that its state changes no longer
			// refresh this view model.
			if (_flexMaster is not null)
			{
				_flexMaster.StateChanged -= FlexMasterOnStateChanged;
			}

			// For a non-master item the old reference is kept, but it is already unsubscribed.
			if (item.ItemModel is not IFlexMaster flexMaster)
			{
				return;
			}

			_flexMaster = flexMaster;
			_flexMaster.StateChanged += FlexMasterOnStateChanged;

			UpdateConnectionState();
			Refresh();
		}

		public async Task AddFlexDevice()
		{
			// The master is captured at call time, and the navigation after a successful connect
			// searches under this captured master.
			var flexMaster = _flexMaster;

			await Task.Run(async () =>
			{
				if (SelectedFlexDevice == null)
				{
					return;
				}

				// Setting the flag and refreshing turns off selection and the Connect button while
				// the connect runs.
				_isSearching = true;
				Refresh();

				if (await _flexDeviceManager.ConnectDevice(_flexMaster, SelectedFlexDevice.DeviceDescription, false))
				{
					NavigateToConnectedDevice(flexMaster);
				}

				// Cleared once the connect call returns, whatever its result; the sub-devices are
				// then read again so that the connected flag reflects the outcome.
				_isSearching = false;
				UpdateConnectionState();
			});
		}

		public override void Dispose()
		{
			base.Dispose();

			if (_flexMaster is null)
			{
				return;
			}

			_flexMaster.StateChanged -= FlexMasterOnStateChanged;
		}

		protected override async Task OnActivateAsync(CancellationToken cancellationToken)
		{
			// Sub-device changes are tracked only while the view is active; OnDeactivateAsync
			// removes this handler.
			_flexMaster.SubDevicesChanged += FlexMaster_OnSubDevicesChanged;

			InitializeComboboxSelection();
			await base.OnActivateAsync(cancellationToken);
		}

		protected override async Task OnDeactivateAsync(bool close, CancellationToken cancellationToken)
		{
			_flexMaster.SubDevicesChanged -= FlexMaster_OnSubDevicesChanged;

			StoreComboBoxSelection();

			await base.OnDeactivateAsync(close, cancellationToken);
		}

		private void FlexMasterOnStateChanged(object sender, DeviceStateChangedEventArgs e)
		{
			// Both properties depend on the master's State, so they must be raised here for the
			// bindings to read them again.
			NotifyOfPropertyChange("DeviceSelectionEnabled");
			NotifyOfPropertyChange("IsConnectButtonEnabled");
		}

		private void NavigateToConnectedDevice(IFlexMaster master)
		{
			// The target is an item whose model is a Flex sensor. The child delegate returns
			// nothing for any other Flex master, so only the given master's subtree is searched.
			_navigator.NavigateTo(x => x.ItemModel is IFlexSensor, x =>
			{
				if (x.ItemModel is IFlexMaster flexMaster &&
					flexMaster != master)
				{
					return Enumerable.Empty<IItemSelectorItemViewModel>();
				}

				return x.Children;
			});
		}

		private void UpdateConnectionState()
		{
			_isSensorConnected = _flexMaster.SubDevices.Any();
			Refresh();
		}

		private void InitializeComboboxSelection()
		{
			InitFlexDeviceTypes();
			// The match uses the DeviceId of each entry's first description, which is the key
			// StoreComboBoxSelection writes. If nothing matches, the first entry is selected with
			// its default connection type.
			var lastFlexDevice = _configurationService.GetConfig<LastConnectedFlexDeviceConfiguration>();
			var currentFlexDevice = FlexDevices
				.FirstOrDefault(f => f.DeviceDescription.First().DeviceDescription.DeviceId == lastFlexDevice.DeviceId);
			if (currentFlexDevice == null)
			{
				SelectedFlexDevice = FlexDevices.FirstOrDefault();
				return;
			}
			SelectedFlexDevice = currentFlexDevice;
			// If the saved connection type is no longer offered, FirstOrDefault leaves the
			// connection selection null.
			SelectedFlexDevice.SelectedConnectionType =
				SelectedFlexDevice.FlexConnections.FirstOrDefault(c => c.Value == lastFlexDevice.ConnectionType);
		}

		private void InitFlexDeviceTypes()
		{
			// The list is built only while it is empty, so later activations reuse the same
			// entries and selections.
			if (!FlexDevices.None())
				return;

			foreach (var connection in _flexDescriptionManager.GetConnections())
			{
				if (!connection.IsVisibleToUser)
					continue;

				// Ids that do not resolve are dropped, and a connection left with none gets no
				// entry. Every entry therefore has a description, which the First() calls in the
				// selection methods rely on.
				var deviceDescriptions = connection.DeviceIds
					.Select(id => _flexDescriptionManager.GetDeviceDescription(id))
					.Where(x => x != null)
					.ToList();

				if (deviceDescriptions.Any())
				{
					FlexDevices.Add(new FlexDeviceTypeViewModel(connection, deviceDescriptions));
				}
			}
		}

		private void StoreComboBoxSelection()
		{
			// Without a chosen connection type nothing is written, so the previously stored choice
			// stays in place.
			if(SelectedFlexDevice?.SelectedConnectionType == null) return;
			var lastFlexDevice = new LastConnectedFlexDeviceConfiguration()
			{
				DeviceId = SelectedFlexDevice.DeviceDescription.First().DeviceDescription.DeviceId,
				ConnectionType = SelectedFlexDevice.SelectedConnectionType.Value
			};
			_configurationService.SetConfig(lastFlexDevice);
		}
		private void FlexMaster_OnSubDevicesChanged(object sender, EventArgs e)
		{
			UpdateConnectionState();
		}
	}
}
