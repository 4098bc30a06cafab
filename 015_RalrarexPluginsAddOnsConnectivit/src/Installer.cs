/*
 * Autofac module that registers the connectivity add-on. The plugin and module are registered only
 * while the add-on is active, while the factories, the ID generator and the topology item creators
 * are always registered as singletons. Pages, documents and group contents are found by scanning
 * this assembly, except for the three connection component types. RegisterConnectionComponents
 * registers those once per connection page, passing the page type and a device factory filter as
 * constructor parameters. Dashboard registrations are added last through the dashboard's own
 * installer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autofac;
using Ralrarex.Backend.Client;
using Ralrarex.Common.App;
using Ralrarex.Common.Configuration;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Extensions;
using Ralrarex.Common.FeatureToggles;
using Ralrarex.Common.J1939;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.Services.ConnectionHistory;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Interfaces;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Repository;
using Ralrarex.Plugins.AddOns.Connectivity.Docs;
using Ralrarex.Plugins.AddOns.Connectivity.Docs.J1939;
using Ralrarex.Plugins.AddOns.Connectivity.FeatureToggles;
using Ralrarex.Plugins.AddOns.Connectivity.Groups;
using Ralrarex.Plugins.AddOns.Connectivity.ItemSelector;
using Ralrarex.Plugins.AddOns.Connectivity.ItemSelector.Devices;
using Ralrarex.Plugins.AddOns.Connectivity.Pages;
using Ralrarex.Common.PluginInterfaces.Pages;
using Ralrarex.Plugins.AddOns.Connectivity.Docs.DeviceCreation;
using Ralrarex.Plugins.AddOns.Connectivity.Docs.Topology;

namespace Ralrarex.Plugins.AddOns.Connectivity
{
	public class Installer : PluginInstaller
	{
		/// <summary>
		/// The types RegisterConnectionComponents registers once per connection page.
		/// </summary>
		private static readonly Type[] ConnectionComponentTypes =
			{ typeof(ManageConnectionsGenericViewModel), typeof(DeviceCreationGroupViewModel), typeof(AutoConnectionViewModel) };

		protected override void Load(ContainerBuilder builder)
		{
			// The plugin and its module are only registered while the add-on is active.
			builder.RegisterType<ConnectivityPlugin>()
				.OnlyIf(IsActive<ConnectivityPlugin>)
				.AsImplementedInterfaces()
				.SingleInstance();

			builder.RegisterType<ConnectivityModule>()
				.OnlyIf(IsActive<ConnectivityPlugin>)
				.As<IModule>()
				.SingleInstance();

			// The services the module's item selector, pages, documents and groups take.
			builder.RegisterType<DeviceItemSelectorViewModelFactory>().As<IDeviceItemSelectorViewModelFactory>().SingleInstance();
			builder.RegisterType<DeviceViewModelFactory>().As<Visuals.UserControls.ViewModels.IDeviceViewModelFactory>().SingleInstance();
			builder.RegisterType<DeviceTypeViewModelFactory>().As<IDeviceTypeViewModelFactory>().SingleInstance();
			builder.RegisterType<TopologyItemsFactory>().As<ITopologyItemsFactory>().SingleInstance();
			builder.RegisterType<IncrementingIdGenerator>().As<IIdGenerator>().SingleInstance();
			// Each concrete ITopologyItemCreator in the assembly gets its own singleton
			// registration, so resolving the collection yields one of each. A new creator class is
			// picked up without any edit here.
			builder.RegisterAssemblyTypes(typeof(Installer).Assembly)
				.Where(t => !t.IsAbstract && typeof(ITopologyItemCreator).IsAssignableFrom(t))
				.As<ITopologyItemCreator>()
				.SingleInstance();

			// Pages, documents and groups are matched by interface name, as the other add-ons do;
			// the connection pages' components are registered once per page below.
			builder.RegisterAssemblyTypes(typeof(Installer).Assembly)
				.Where(t => t.GetInterfaces().Any(i => i.Name == nameof(IPage)))
				.As<IPage>()
				.SingleInstance();
			// The name comparison ignores namespaces, so any interface named IDocViewModel
			// qualifies. Without the ConnectionComponentTypes exclusion, this scan would add a
			// ManageConnectionsGenericViewModel registration with no associated page type next to
			// the five per-page ones.
			builder.RegisterAssemblyTypes(typeof(Installer).Assembly)
				.Where(t => !ConnectionComponentTypes.Contains(t) && t.GetInterfaces().Any(i => i.Name == nameof(IDocViewModel)))
				.As<IDocViewModel>()
				.SingleInstance();
			// The same exclusion keeps DeviceCreationGroupViewModel and AutoConnectionViewModel
			// out of this scan. Each then exists only in the per-page registrations that supply
			// its page type and selector.
			builder.RegisterAssemblyTypes(typeof(Installer).Assembly)
				.Where(t => !ConnectionComponentTypes.Contains(t) && t.GetInterfaces().Any(i => i.Name == nameof(IGroupContentViewModel)))
				.As<IGroupContentViewModel>()
				.SingleInstance();

			RegisterConnectionComponents(builder);
			Dashboard.Installer.Load(builder);
		}

        /// <summary>
        /// For each entry of the page map, registers one document and two group contents, so the
        /// five pages yield five document registrations and ten group registrations. Each
        /// registration gets its page through the "associatedPageType" named parameter, which
        /// Autofac matches against the constructor parameter's name.
        /// </summary>
        private void RegisterConnectionComponents(ContainerBuilder builder)
        {
            // Each page type maps to a predicate that picks the device factories whose description
            // tags fit it; ManageConnectionsPage takes every factory (All covers every other tag).
            var types = new Dictionary<Type, Func<IDeviceFactory, bool>>
            {
	            { typeof(ManageConnectionsPage), _ => true },
	            { typeof(IoLinkConnectionPage), factory => factory.Description.Tags.Contains(DeviceTypeTag.IoLink) },
	            { typeof(CanConnectionPage), factory => factory.Description.Tags.Contains(DeviceTypeTag.Can) },
	            { typeof(FlexConnectionPage), factory => factory.Description.Tags.Contains(DeviceTypeTag.Flex) },
	            { typeof(DirectConnectionPage), factory => factory.Description.Tags.Contains(DeviceTypeTag.Direct) }
            };

            foreach (var (type, predicate) in types)
            {
				// The document is a singleton per page. The two group contents below have no
				// lifetime call, so Autofac creates a new instance on every resolve.
				builder.RegisterType<ManageConnectionsGenericViewModel>().WithParameter("associatedPageType", type).As<IDocViewModel>().SingleInstance();
				builder.RegisterType<DeviceCreationGroupViewModel>().As<IGroupContentViewModel>().WithParameter("associatedPageType", type).WithParameter("selectorFunc", predicate);
				// Only the ManageConnectionsPage copy shows the disconnect-all button; for
				// CanConnectionPage, for instance, the comparison gives false.
				builder.RegisterType<AutoConnectionViewModel>().As<IGroupContentViewModel>().WithParameter("associatedPageType", type).WithParameter("selectorFunc", predicate).WithParameter("showDisconnectAllButton", type == typeof(ManageConnectionsPage));
            }
        }
	}
}
