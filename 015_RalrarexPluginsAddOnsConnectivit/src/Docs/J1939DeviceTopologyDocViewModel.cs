/*
 * Shows a topology diagram when a J1939 device info page is selected, matched by a type test. On
 * each item change the base view model runs first; a J1939 device model then becomes the active
 * device, while any other model leaves the current active device untouched.
 */
using Ralrarex.Common.Configuration;
using Ralrarex.Common.Devices;
using Ralrarex.Common.J1939.Device.Interfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Plugins.AddOns.Connectivity.Docs.Topology;
using Ralrarex.Plugins.AddOns.Connectivity.Pages;
using Caliburn.Micro;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs
{
	public sealed class J1939DeviceTopologyDocViewModel : TopologyDiagramViewModel
	{
		public J1939DeviceTopologyDocViewModel(IDeviceManager deviceManager, ITopologyItemsFactory topologyItemsFactory, IEventAggregator eventAggregator, IConfigurationService configurationService)
						: base(deviceManager, topologyItemsFactory, eventAggregator, configurationService)
		{ }

		public override string DisplayName => "CAN Channel Topology";

		public override bool IsAssociatedWithItem(IAssociableItem item)
			=> item is J1939DeviceInfoPage;

		public override void UpdateCurrentItem(IItemModelContainer item)
		{
			base.UpdateCurrentItem(item);
			if (item.ItemModel is IJ1939Device j1939Device)
			{
				ActiveDevice = j1939Device;
			}
		}
	}
}
