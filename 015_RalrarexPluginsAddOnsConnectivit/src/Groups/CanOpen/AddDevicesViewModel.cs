/*
 * Lets the user connect CANopen nodes on the CAN channel of the currently selected item, either by
 * a typed node ID, from a recent-node history, or by discovery over SDO, NMT or a baud rate scan.
 * UpdateCurrentItem stores the channel in _canChannel, and the connect and discovery methods read
 * that field, so connecting and discovering act on whichever channel was selected last. Discovery
 * removes nodes already connected on the channel. Three or fewer results are connected straight
 * away, while more open a selection dialog. CanAddDevices is false while an operation runs. The
 * constructor subscribes to history and device changes, and Dispose unsubscribes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.Devices.Can;
using Ralrarex.Common.Devices.CanOpen;
using Ralrarex.Common.Devices.CanOpen.NodeHistory;
using Ralrarex.Common.HelpTip;
using Ralrarex.Common.Import.CanOpen;
using Ralrarex.Common.Logging;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.Services.BackgroundTasks;
using Ralrarex.Common.Services.ConnectionHistory;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.AddOns.Connectivity.Docs;
using Ralrarex.Plugins.AddOns.Connectivity.Docs.Can;
using Ralrarex.Plugins.AddOns.Connectivity.Events;
using Ralrarex.Plugins.AddOns.Connectivity.Groups.Can;
using Ralrarex.Visuals.Dialogs;
using Ralrarex.Visuals.UserControls.ViewModels;
using Caliburn.Micro;
using IWindowManager = Caliburn.Micro.IWindowManager;

namespace Ralrarex.Plugins.AddOns.Connectivity.Groups.CanOpen
{
	public class AddDevicesViewModel : GroupContentViewModelBase, IDataErrorInfo, IScanBaudRate
	{
		/// <summary>
		/// Discovery results with a count up to this value are connected without asking. For
		/// example, 3 devices are connected directly, while 4 open the selection dialog.
		/// </summary>
		private const int AutoConnectThreshold = 3;
		private static readonly ILogger Logger = Logger<AddDevicesViewModel>.Create();
		private readonly ICanOpenDeviceDiscovery _canOpenDeviceDiscovery;
		private readonly ICanOpenDeviceManager _canOpenDeviceManager;
		private readonly IItemSelectorNavigator _navigator;
		private readonly INodeHistoryService _nodeHistoryService;
		private readonly INotificationService _notificationService;
		private readonly IWindowManager _windowManager;
		/// <summary>
		/// Written by UpdateCurrentItem and DiscoverWithBaudRateScanNmt, and read by the connect,
		/// discovery and history methods.
		/// </summary>
		private ICanChannel _canChannel;
		private bool _canAddDevices = true;
		private bool _canConnectSpecificNodeId;
		private string _specificConnectText;
		/// <summary>
		/// Starts at 1, the lowest value that CheckNodeIdMinMaxRange accepts.
		/// </summary>
		private int _specificNodeId = 1;
		private bool _historyVisible;

		public AddDevicesViewModel(ICanOpenDeviceManager canOpenDeviceManager, 
			ICanOpenDeviceDiscovery canOpenDeviceDiscovery,
			INodeHistoryService nodeHistoryService,
			ICoreServices coreServices,
			IHelpTipService helpTipService,
			IItemSelectorNavigator navigator)
		{
			_canOpenDeviceManager = canOpenDeviceManager;
			_canOpenDeviceDiscovery = canOpenDeviceDiscovery;
			_nodeHistoryService = nodeHistoryService;
			_navigator = navigator;
			_windowManager = coreServices.WindowManager;
			_notificationService = coreServices.NotificationService;
			// Both handlers are removed again in Dispose.
			_nodeHistoryService.HistoryChanged += NodeHistoryServiceHistoryChanged;
			_canOpenDeviceManager.DevicesChanged += CanOpenDeviceManager_DevicesChanged;
			HelpId = "Connectivity.SearchCanDevices";
			HelpTipService = helpTipService;
			// Runs while _canChannel is still unset, so the text is computed again once
			// UpdateCurrentItem supplies a channel.
			UpdateSpecificConnectElements();
		}

		public event EventHandler<BaudRateScanActiveEventArgs> BaudRateScanActive;
		public override int SortingIndex => 2;
		public override string DisplayName => "Connect CANopen Device";
		public ObservableCollection<RecentCanOpenNodeViewModel> DeviceHistory { get; set; } = new ObservableCollection<RecentCanOpenNodeViewModel>();
		
		public bool HistoryVisible
		{
			get => _historyVisible;
			set => Set(ref _historyVisible, value);
		}

		public bool HasHeader => !string.IsNullOrEmpty(DisplayName);

		public bool CanAddDevices
		{
			get => _canAddDevices;
			set => Set(ref _canAddDevices, value);
		}

		public int SpecificNodeId
		{
			get => _specificNodeId;
			set
			{
				Set(ref _specificNodeId, value);
				// Recomputes the button text and enabled state on every edit, including
				// out-of-range values.
				UpdateSpecificConnectElements();
			}
		}

		public string SpecificConnectText
		{
			get => _specificConnectText;
			set => Set(ref _specificConnectText, value);
		}

		public bool AnyRecentDevices => DeviceHistory.Any();
		/// <summary>
		/// Validation for IDataErrorInfo. Only SpecificNodeId has a rule, and every other column
		/// yields null.
		/// </summary>
		public string this[string columnName] => GetErrors(columnName);
		public string Error { get; }

		public bool CanConnectSpecificNodeId
		{
			get => _canConnectSpecificNodeId;
			set => Set(ref _canConnectSpecificNodeId, value);
		}

		public override void Dispose()
		{
			base.Dispose();
			_nodeHistoryService.HistoryChanged -= NodeHistoryServiceHistoryChanged;
			_canOpenDeviceManager.DevicesChanged -= CanOpenDeviceManager_DevicesChanged;
		}

		public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
		{
			// The group applies only to CANopen and channel-topology documents. History is hidden
			// for the topology document.
			if (doc is not CanOpenDocViewModel && doc is not CanChannelTopologyDocViewModel)
				return false;

			HistoryVisible = doc is not CanChannelTopologyDocViewModel;
			return true;
		}

		public override void UpdateCurrentItem(IItemModelContainer item)
		{
			base.UpdateCurrentItem(item);
			// Items that are not CAN channels leave the previously stored channel in place.
			if (item.ItemModel is not ICanChannel canChannel)
				return;

			_canChannel = canChannel;
			UpdateHistory();
			UpdateSpecificConnectElements();
			// Raises change notification for every property, so derived values such as
			// AnyRecentDevices and HasHeader rebind.
			Refresh();
		}

		public void HelpTipButtonPressed(object args)
		{
			if (args is not IHavePopup popup)
				return;
			
			HelpTipService?.Show(HelpId, popup);
		}

		public async Task AddByNodeId(int nodeId)
		{
			CanAddDevices = false;
			// Captured so that navigation after the await searches under the channel the connect
			// started on.
			var lastConnectionChannel = _canChannel;
			try
			{
				// Connecting runs off the UI thread. Navigation happens only after the connect
				// finishes without an exception, and a failure in either step shows the same error
				// dialog.
				await Task.Run(() => _canOpenDeviceManager.ConnectDevice(nodeId, _canChannel));
				await NavigateToDeviceWithNodeId(nodeId, lastConnectionChannel);
			}
			catch (Exception)
			{
				var errorViewModel = new DialogViewModel("Connection failed", $"Error connecting device with node ID {nodeId}", DialogSize.Small, DefaultButtons.Ok);
				await _windowManager.ShowDialogAsync(errorViewModel);
			}

			// Reached on both success and failure because the catch block swallows the exception,
			// so the buttons are always re-enabled.
			CanAddDevices = true;
		}

		public Task ConnectSpecificNodeId()
		{
			return AddByNodeId(SpecificNodeId);
		}

		public async Task ConnectNodeFromHistory(NodeHistoryItem historyItem)
		{
			// A baud rate that differs from the one recorded for the node asks for confirmation.
			// Any result other than true, including a closed dialog, cancels the connect.
			if (_canChannel.CurrentBaudRate != historyItem.BaudRate)
			{
				var message =
					$"The channels current baud rate is {_canChannel.CurrentBaudRate.GetDescription()}.\nThe node you want to connect had {historyItem.BaudRate.GetDescription()} last time.\nDo you want to continue?";
				var viewModel = new DialogViewModel("Attention", message, DialogSize.SmallWidthVariableHeight, DefaultButtons.YesAndNo);
				var dialogResult = await _windowManager.ShowSelfClosingDialogAsync(this, viewModel);
				if (dialogResult != true)
					return;
			}

			await AddByNodeId(historyItem.NodeId);
		}

		public async Task DiscoverCanOpenDevices(DiscoveryMethod discoveryMethod)
		{
			CanAddDevices = false;

			// The channel is captured before the awaits, so auto-connect and navigation use the
			// channel the search started on.
			var canChannel = _canChannel;
			var newDevices = new List<DiscoveredCanOpenDevice>();
			if (discoveryMethod == DiscoveryMethod.SDO)
			{
				newDevices = await DiscoverCanOpenDevices(channel => _canOpenDeviceDiscovery.DiscoverDevicesBySdo(channel));
			}
			else
			{
				// NMT and baud rate scan both send an NMT reset and need confirmation. Cancelling
				// re-enables the buttons before returning.
				var canceled = await EnsureNmtSearchShouldBeStarted() == false;
				if (canceled)
				{
					CanAddDevices = true;
					return;
				}
				switch (discoveryMethod)
				{
					case DiscoveryMethod.NMT:
						newDevices = await DiscoverCanOpenDevices(channel => _canOpenDeviceDiscovery.DiscoverDevicesByNmt(channel));
						break;
					case DiscoveryMethod.BaudrateScan:
						newDevices = await DiscoverWithBaudRateScanNmt(_canChannel);
						break;
				}
			}

			// Zero results make the loop in ConnectDevices do nothing. One result is connected and
			// navigated to. Two or three are connected one after another without navigation.
			if (newDevices.Count <= AutoConnectThreshold)
			{
				await ConnectDevices(newDevices, canChannel);
			}
			else
			{
				var selectionVm = new DeviceSelectionViewModel(newDevices);
				var dialogVm = new DialogViewModel("Select devices to connect", selectionVm, DialogSize.Large);
				var result = await _windowManager.ShowSelfClosingDialogAsync(this, dialogVm);
				// Connects only when the dialog is confirmed and at least one device is selected.
				if (result == true && selectionVm.SelectedDevices.Any())
					await ConnectSelectedDevicesWithNotifications(selectionVm, canChannel);
			}
			
			CanAddDevices = true;
		}

		public async Task<List<DiscoveredCanOpenDevice>> DiscoverWithBaudRateScanNmt(ICanChannel canChannel)
		{
			try
			{
				// Stored because the DiscoverCanOpenDevices helper reads the field rather than the
				// argument.
				_canChannel = canChannel;

				// Traffic within one second, or devices already under the channel, means the
				// channel is in use. In that case only the current baud rate is searched and the
				// rate is never changed.
				if (await IsChannelReceivingMessages(canChannel) || canChannel.SubDevices.Any())
				{
					_notificationService.NotifyWarning(
						"Baud rate discovery is active",
						"A device is already connected for " +
						$"current " + canChannel.CurrentBaudRate.GetTitle().ToLower() + "\n" +
						"Additional baud rates will not be checked.",
						new DisplayOptions(DisplayDuration.For10Seconds));

					return await DiscoverCanOpenDevices(async channel => await _canOpenDeviceDiscovery.DiscoverDevicesByNmt(channel));
				}

				// Every baud rate is tried in enum declaration order until one yields new nodes.
				// The channel stays at that rate, or at the last rate tried if none yields nodes.
				var baudRates = (Common.Import.CanOpen.BaudRate[])Enum.GetValues(typeof(Common.Import.CanOpen.BaudRate));
				// Raised only on the scanning path. The matching false is raised on the early
				// return with devices, or after the loop ends or throws.
				BaudRateScanActive?.Invoke(this, new BaudRateScanActiveEventArgs(true));

				foreach (var baudRate in baudRates)
				{
					_notificationService.NotifyInfo(
						"Searching",
						"Searching for CANopen nodes with " + baudRate.GetTitle().ToLower() + "\n" +
						"This may take up to 10 seconds.",
						new DisplayOptions(DisplayDuration.For10Seconds));

					canChannel.CurrentBaudRate = baudRate;
					var devices = await _canOpenDeviceDiscovery.DiscoverDevicesByNmt(canChannel);
					// Recomputed for each rate so that nodes already connected are not reported as
					// new.
					var connectedDeviceIds = _canOpenDeviceManager.GetDevicesByChannel(canChannel).OfType<ICanOpenDevice>()
						.Select(x => x.Configuration.NodeId)
						.ToHashSet();

					var newDevices = devices.Where(x => !connectedDeviceIds.Contains(x.NodeId)).ToList();
					if (newDevices.Count > 0)
					{
						_notificationService.NotifySuccess(
							"Search finished",
							$"The CANopen node search discovered {newDevices.Count} device{newDevices.Count.IfNotOne("s")}.",
							new DisplayOptions(DisplayDuration.For10Seconds));

						BaudRateScanActive?.Invoke(this, new BaudRateScanActiveEventArgs(false));
						return newDevices;
					}
				}
			}
			catch (Exception e)
			{
				// Failures are only logged. The caller receives an empty list and so connects
				// nothing.
				Logger.Warning("Baud rate scan failed: " + e.Message);
			}

			BaudRateScanActive?.Invoke(this, new BaudRateScanActiveEventArgs(false));
			return new List<DiscoveredCanOpenDevice>();
		}

		private Task NavigateToDeviceWithNodeId(int nodeId, ICanChannel canChannel)
		{
			// Looks for a CANopen device with this node ID, pruning every other channel's subtree
			// so a node with the same ID on another channel is not matched.
			return _navigator.NavigateTo(IsCanOpenDeviceWithNodeId(nodeId), GetChildrenWithCanChannelCheck(canChannel));
		}

		private Func<IItemSelectorItemViewModel, IEnumerable<IItemSelectorItemViewModel>> GetChildrenWithCanChannelCheck(
			ICanChannel activeCanChannel)
		{
			return x =>
			{
				// Items of a different channel report no children, so the search does not descend
				// into them.
				if (x.ItemModel is ICanChannel canChannel && canChannel != activeCanChannel)
					return Enumerable.Empty<IItemSelectorItemViewModel>();

				return x.Children as IEnumerable<IItemSelectorItemViewModel>;
			};
		}

		private async Task<bool> IsChannelReceivingMessages(ICanChannel canChannel)
		{
			var messageCount = 0;
			var subscription = canChannel.ReceiveSignal.Subscribe(sample =>
			{
				// Only received frames count; frames this side transmits are ignored.
				if (sample.Value.Direction == Direction.Receive)
					messageCount++;
			});
			// A fixed one-second listening window, after which the subscription is disposed.
			await Task.Delay(1000);
			subscription.Dispose();
			return messageCount > 0;
		}

		private async Task<bool> EnsureNmtSearchShouldBeStarted()
		{
			var message =
				"Device discovery by NMT will send an NMT reset to all devices.\n" +
				"Do you want to continue?";
			var viewModel = new DialogViewModel("Attention", message, DialogSize.Small, DefaultButtons.YesAndNo);
			var result = await _windowManager.ShowSelfClosingDialogAsync(this, viewModel);
			return result == true;
		}

		private string GetErrors(string columnName)
		{
			if (columnName == nameof(SpecificNodeId))
				if (!CheckNodeIdMinMaxRange())
					return $"Node ID must be between {1} and {127}.";

			return null;
		}

		private void UpdateSpecificConnectElements()
		{
			// The already-connected case wins even for a valid ID. For example, with node 5
			// connected and SpecificNodeId 5, the text is "Node 5 is connected" and connecting is
			// disabled.
			if (_canOpenDeviceManager.GetDevicesByChannel(_canChannel).OfType<ICanOpenDevice>()
				.Any(d => d.Configuration.NodeId == SpecificNodeId))
			{
				SpecificConnectText = $"Node {SpecificNodeId} is connected";
				CanConnectSpecificNodeId = false;
				return;
			}

			if (CheckNodeIdMinMaxRange())
			{
				SpecificConnectText = $"Connect node ID {SpecificNodeId}";
				// The node ID is already in range here, so GetErrors returns null and this is
				// true.
				CanConnectSpecificNodeId = this[nameof(SpecificNodeId)] == null;
			}
			else
			{
				// Reached for values such as 0 or 128.
				SpecificConnectText = "Connect node ID ?";
				CanConnectSpecificNodeId = false;
			}
		}

		private void CanOpenDeviceManager_DevicesChanged(object sender, CanOpenDeviceChangedEventArgs e)
		{
			UpdateSpecificConnectElements();
		}

		private async Task<List<DiscoveredCanOpenDevice>> DiscoverCanOpenDevices(
			Func<ICanChannel, Task<IEnumerable<DiscoveredCanOpenDevice>>> discoverTaskFunc)
		{
			var canChannel = _canChannel;
			// Invoked before Notify so the notification tracks the running task. The completion
			// text reads Result only after the task has finished.
			var discoveryTask = discoverTaskFunc.Invoke(canChannel);

			var taskOptions = new TaskOptions("Searching", "Searching CANopen nodes\nThis may take up to 10 seconds.");
			taskOptions.AddCompletionInfo(
				() => "Search finished",
				() => $"The CANopen node search discovered {discoveryTask.Result.Count()} device{discoveryTask.Result.Count().IfNotOne("s")}.");

			_notificationService.Notify(discoveryTask, taskOptions, new DisplayOptions(DisplayDuration.For10Seconds));

			var discoveredDevices = await discoveryTask;

			var connectedDeviceIds = _canOpenDeviceManager.GetDevicesByChannel(canChannel).OfType<ICanOpenDevice>()
				.Select(x => x.Configuration.NodeId)
				.ToHashSet();

			return discoveredDevices.Where(x => !connectedDeviceIds.Contains(x.NodeId)).ToList();
		}

		private async Task ConnectDevices(List<DiscoveredCanOpenDevice> discoveredCanOpenDevices, ICanChannel canChannel)
		{
			// Navigation happens only when exactly one device was discovered.
			var navigateToConnectedDevice = discoveredCanOpenDevices.IsSingle();
			foreach (var device in discoveredCanOpenDevices)
			{
				// Connects on the channel recorded with each discovered device, while navigation
				// uses the captured canChannel.
				var connectTask = Task.Run(() => _canOpenDeviceManager.ConnectDevice(device.NodeId, device.Channel));
				var taskOptions = new TaskOptions("Connecting",
					$"Connecting node ID {device.NodeId}\n{device.DeviceInfo.DeviceName}.");

				taskOptions.AddFaultedInfo(
					$"Couldn't connect node ID {device.NodeId}",
					$"Connecting node ID {device.NodeId}\n{device.DeviceInfo.DeviceName} failed.");

				_notificationService.Notify(connectTask, taskOptions, new DisplayOptions(DisplayDuration.For10Seconds));
				try
				{
					await connectTask;

					if (navigateToConnectedDevice)
						await NavigateToDeviceWithNodeId(device.NodeId, canChannel);
				}
				catch (Exception e)
				{
					Logger.Warning(e, $"Couldn't connect node id {device.NodeId} {device.DeviceInfo.DeviceName}");
				}
			}
		}

		private async Task ConnectSelectedDevicesWithNotifications(DeviceSelectionViewModel selectionVm, ICanChannel channel)
		{
			var totalCount = selectionVm.SelectedDevices.Count;
			// Shared with the notification and incremented once per device by
			// ConnectSelectedDevices.
			var progress = new IncrementalCountProgress(totalCount);
			// Started before Notify so the progress notification follows the running task.
			var connectTask = ConnectSelectedDevices(selectionVm.SelectedDevices, progress);
			var taskOptions = new TaskOptions("Connecting", "Connecting selected devices...", progress);

			_notificationService.Notify(connectTask, taskOptions, new DisplayOptions(false, DisplayDuration.For5Seconds));
			var result = await connectTask;

			var successfulConnects = result.ConnectedDevicesParameters.Count;
			// Three outcomes are reported. For example, 2 of 3 selected nodes succeeding gives a
			// warning reading "Only 2 of the selected 3 nodes could be connected".
			if (successfulConnects == totalCount)
			{
				var notificationMessage = totalCount == 1
					? "The selected node was connected successfully."
					: $"The selected {progress.Total} nodes were connected successfully.";
				_notificationService.NotifySuccess($"{successfulConnects} node{successfulConnects.IfNotOne("s")} connected", notificationMessage,
					new DisplayOptions(DisplayDuration.For10Seconds));
			}
			else if (successfulConnects > 0)
			{
				var notificationMessage = $"Only {successfulConnects} of the selected {totalCount} nodes could be connected";
				_notificationService.NotifyWarning($"{successfulConnects} node{successfulConnects.IfNotOne("s")} connected",
					notificationMessage, new DisplayOptions(DisplayDuration.For10Seconds));
			}
			else
			{
				var notificationMessage = totalCount == 1
					? "The selected node could not be connected."
					: $"None of the selected {progress.Total} nodes could be connected.";
				_notificationService.NotifyError("No nodes connected", notificationMessage,
					new DisplayOptions(DisplayDuration.For10Seconds));
			}

			// Navigates only when exactly one node connected, even if several were selected.
			if (successfulConnects == 1)
				await NavigateToDeviceWithNodeId(result.ConnectedDevicesParameters.First().NodeId, channel);
		}

		/// <summary>
		/// Connects sequentially on _canChannel. Each failure is logged and gets its own error
		/// notification, and progress advances after both success and failure.
		/// </summary>
		private async Task<ConnectCanOpenDevicesResult> ConnectSelectedDevices(ICollection<DiscoveredCanOpenDevice> devices, IncrementalCountProgress progress = null)
		{
			var successfulConnects = new List<DiscoveredCanOpenDevice>();
			var failedConnects = new List<DiscoveredCanOpenDevice>();
			foreach (var device in devices)
			{
				try
				{
					await _canOpenDeviceManager.ConnectDevice(device.NodeId, _canChannel);
					successfulConnects.Add(device);
				}
				catch (Exception e)
				{
					failedConnects.Add(device);
					Logger.Warning(e, $"Couldn't connect node id {device.NodeId} {device.DeviceInfo.DeviceName}");
					_notificationService.NotifyError($"Couldn't connect node ID {device.NodeId}",
						$"Connecting node ID {device.NodeId}\n{device.DeviceInfo.DeviceName} failed.");
				}

				progress?.Increment();
			}

			return new ConnectCanOpenDevicesResult(successfulConnects, failedConnects);
		}

		private void NodeHistoryServiceHistoryChanged(object sender, ConnectionHistoryChangedEventArgs e)
		{
			// The event may be raised off the UI thread, and DeviceHistory is a bound collection,
			// so it is rebuilt on the UI thread.
			Execute.OnUIThread(UpdateHistory);
		}

		private void UpdateHistory()
		{
			DeviceHistory.Clear();
			var devices = _canOpenDeviceManager.GetDevicesByChannel(_canChannel).ToList();
			// Takes the ten newest entries and then skips any that match a connected device by
			// node ID and name, so fewer than ten rows can appear.
			var lastItems = _nodeHistoryService.HistoryItems.OrderByDescending(item => item.TimeStamp).Take(10);
			foreach (var historyItem in lastItems)
			{
				if (!devices.OfType<ICanOpenDevice>().Any(d =>
					d.Configuration.NodeId == historyItem.NodeId &&
					d.Identity.Name == historyItem.DeviceName))
				{
					DeviceHistory.Add(new RecentCanOpenNodeViewModel(historyItem, () => ConnectNodeFromHistory(historyItem)));
				}
			}

			// AnyRecentDevices is computed, so its change must be announced after the rebuild.
			NotifyOfPropertyChange(nameof(AnyRecentDevices));
		}

		private bool CheckNodeIdMinMaxRange()
		{
			// The accepted node ID range is 1 to 127 inclusive.
			return SpecificNodeId is >= 1 and <= 127;
		}

		private static Func<IItemSelectorItemViewModel, bool> IsCanOpenDeviceWithNodeId(int nodeId)
		{
			return x => x.ItemModel is ICanOpenDevice device && device.Configuration.NodeId == nodeId;
		}


		/// <summary>
		/// SDO discovery runs without confirmation, while NMT and BaudrateScan first ask because
		/// they reset all nodes.
		/// </summary>
		public enum DiscoveryMethod
		{
			SDO,
			NMT,
			BaudrateScan
		}
	}
}
