/*
 * Shows a topology diagram when a CANopen device info page is selected, matched by a type test. On
 * each item change the base view model runs first; a CANopen device model then becomes the active
 * device, while any other model leaves the current active device untouched.
 */
using Ralrarex.Common.Configuration;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.CanOpen;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Plugins.AddOns.Connectivity.Docs.Topology;
using Ralrarex.Plugins.AddOns.Connectivity.Pages;
using Caliburn.Micro;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs
{
	public sealed class CanOpenDeviceTopologyDocViewModel : TopologyDiagramViewModel
	{
		public CanOpenDeviceTopologyDocViewModel(IDeviceManager deviceManager, ITopologyItemsFactory topologyItemsFactory, IEventAggregator eventAggregator, IConfigurationService configurationService)
						: base(deviceManager, topologyItemsFactory, eventAggregator, configurationService)
		{ }

		public override string DisplayName => "CAN Channel Topology";

		public override bool IsAssociatedWithItem(IAssociableItem item)
			=> item is CanOpenDeviceInfoPage;

		public override void UpdateCurrentItem(IItemModelContainer item)
		{
			base.UpdateCurrentItem(item);
			if (item.ItemModel is ICanOpenDevice canOpenDevice)
			{
				ActiveDevice = canOpenDevice;
			}
		}
	}
}
