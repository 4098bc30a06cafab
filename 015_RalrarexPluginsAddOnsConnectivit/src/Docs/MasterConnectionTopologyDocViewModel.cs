/*
 * Shows a topology diagram when a master info page is selected, matched by a type test. On each
 * item change the base view model runs first; an IO-Link master model then becomes the active
 * device, while any other model leaves the current active device untouched.
 */
using Ralrarex.Common.Configuration;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Plugins.AddOns.Connectivity.Docs.Topology;
using Ralrarex.Plugins.AddOns.Connectivity.Pages;
using Caliburn.Micro;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs
{
	public sealed class MasterConnectionTopologyDocViewModel : TopologyDiagramViewModel
	{
		public MasterConnectionTopologyDocViewModel(IDeviceManager deviceManager, ITopologyItemsFactory topologyItemsFactory, IEventAggregator eventAggregator, IConfigurationService configurationService)
						: base(deviceManager, topologyItemsFactory, eventAggregator, configurationService)
		{ }

		public override string DisplayName => "Master Connection Topology";

		public override bool IsAssociatedWithItem(IAssociableItem item)
			=> item is MasterInfoPage;

		public override void UpdateCurrentItem(IItemModelContainer item)
		{
			base.UpdateCurrentItem(item);
			if (item.ItemModel is IIoLinkMaster master)
			{
				ActiveDevice = master;
			}
		}
	}
}
