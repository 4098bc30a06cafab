/*
 * Shows the connection topology diagram when a CAN info page is selected, matched by a type test.
 * On each item change the base view model runs first; a CAN interface model then becomes the
 * active device, while any other model leaves the active device unchanged.
 */
using Ralrarex.Common.Configuration;
using Ralrarex.Common.Devices;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Plugins.AddOns.Connectivity.Docs.Topology;
using Ralrarex.Plugins.AddOns.Connectivity.Pages;
using Caliburn.Micro;
using Ralrarex.Common.Devices.Can;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs
{
	public sealed class CanConnectionTopologyDocViewModel : TopologyDiagramViewModel
	{
		public CanConnectionTopologyDocViewModel(IDeviceManager deviceManager, ITopologyItemsFactory topologyItemsFactory, IEventAggregator eventAggregator, IConfigurationService configurationService)
						: base(deviceManager, topologyItemsFactory, eventAggregator, configurationService)
		{ }

		public override string DisplayName => "CAN Connection Topology";

		public override bool IsAssociatedWithItem(IAssociableItem item)
			=> item is CanInfoPage;

		public override void UpdateCurrentItem(IItemModelContainer item)
		{
			base.UpdateCurrentItem(item);
			if (item.ItemModel is ICanInterface canInterface)
			{
				ActiveDevice = canInterface;
			}
		}
	}
}
