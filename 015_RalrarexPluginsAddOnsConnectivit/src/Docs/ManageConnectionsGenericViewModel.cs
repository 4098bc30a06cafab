/*
 * A topology diagram view model tied to a page type passed in at construction instead of a fixed
 * one. Association compares the exact runtime type, so a subclass of AssociatedPageType does not
 * match; it does not override item updates, so the base alone handles them.
 */
using System;
using Ralrarex.Common.Configuration;
using Ralrarex.Common.Devices;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Plugins.AddOns.Connectivity.Docs.Topology;
using Caliburn.Micro;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs
{
	public sealed class ManageConnectionsGenericViewModel : TopologyDiagramViewModel
	{
		public ManageConnectionsGenericViewModel(IDeviceManager deviceManager, ITopologyItemsFactory topologyItemsFactory, IEventAggregator eventAggregator, IConfigurationService configurationService, Type associatedPageType)
						: base(deviceManager, topologyItemsFactory, eventAggregator, configurationService)
		{
			AssociatedPageType = associatedPageType;
		}

		public Type AssociatedPageType { get; }

		public override string DisplayName => "Connection Topology";

		public override bool IsAssociatedWithItem(IAssociableItem item)
			=> item.GetType() == AssociatedPageType;
	}
}
