/*
 * Drives a topology diagram for a CAN channel and tracks whether a baud-rate scan is running. On
 * each item change the base view model is updated first, and the channel becomes the active device
 * only when its state is not Offline. Attach stores a scan source and subscribes to its event,
 * whose flag is copied into BaudRateScanActive with change notification through Set. Detach
 * removes the handler from the instance stored by Attach, so Attach must have been called first.
 */
using Ralrarex.Common.Configuration;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.Can;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Plugins.AddOns.Connectivity.Docs.Topology;
using Ralrarex.Plugins.AddOns.Connectivity.Events;
using Ralrarex.Plugins.AddOns.Connectivity.Groups.Can;
using Ralrarex.Plugins.AddOns.Connectivity.Pages;
using Caliburn.Micro;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs
{
	public sealed class CanChannelTopologyDocViewModel : TopologyDiagramViewModel, IGroupAware<IScanBaudRate>
	{
		private IScanBaudRate _scanBaudRateInstance;
		private bool _baudRateScanActive;

		public bool BaudRateScanActive
		{
			get => _baudRateScanActive;
			set => Set(ref _baudRateScanActive, value);
		}

		public CanChannelTopologyDocViewModel(IDeviceManager deviceManager, ITopologyItemsFactory topologyItemsFactory, IEventAggregator eventAggregator, IConfigurationService configurationService)
						: base(deviceManager, topologyItemsFactory, eventAggregator, configurationService)
		{ }

		public override string DisplayName => "CAN Channel Topology";

		public override bool IsAssociatedWithItem(IAssociableItem item)
			=> item is CanChannelInfoPage;

		public override void UpdateCurrentItem(IItemModelContainer item)
		{
			base.UpdateCurrentItem(item);
			// An Offline channel, or a model that is not a channel, leaves ActiveDevice as it was
			// before this call.
			if (item.ItemModel is ICanChannel
				{
					State: not DeviceState.Offline
				} canChannel)
			{
				ActiveDevice = canChannel;
			}
		}

		/// <summary>
		/// The topology of the CAN channel should only be available during a BaudRate scan.
		/// </summary>
		public void Attach(IScanBaudRate instance)
		{
			_scanBaudRateInstance = instance;
			_scanBaudRateInstance.BaudRateScanActive += ScanBaudRateInstance_BaudRateScanActive;
		}

		private void ScanBaudRateInstance_BaudRateScanActive(object sender, BaudRateScanActiveEventArgs e)
		{
			BaudRateScanActive = e.ScanActive;
		}

		public void Detach(IScanBaudRate instance)
		{
			_scanBaudRateInstance.BaudRateScanActive -= ScanBaudRateInstance_BaudRateScanActive;
		}
	}
}
