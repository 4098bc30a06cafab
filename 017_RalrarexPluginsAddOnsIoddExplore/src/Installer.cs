/*
 * Registers the IODD explorer add-on's services with Autofac. The plugin and its module are
 * registered only when the plugin is active, and the parameter file history is always registered.
 * Every view model, page and document type found in this assembly by interface scan is registered
 * too. Most registrations are single instances, so consumers share one object per container.
 */
using System.Linq;
using Autofac;
using Ralrarex.Common.App;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces.Pages;
using Ralrarex.Plugins.AddOns.IoddExplorer.ItemSelector;
using Ralrarex.Visuals.UserControls.DeviceTable.IoLink.VariableInfo;

namespace Ralrarex.Plugins.AddOns.IoddExplorer
{
    public class Installer : PluginInstaller
    {
        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterType<IoddExplorerPlugin>()
                .OnlyIf(IsActive<IoddExplorerPlugin>)
                .AsImplementedInterfaces()
                .SingleInstance();

            builder.RegisterType<ParameterConfigHistory>()
                .As<IParameterConfigHistory>()
                .SingleInstance();

            builder.RegisterType<IoddExplorerModule>()
                .OnlyIf(IsActive<IoddExplorerPlugin>)
                .As<IModule>()
                .SingleInstance();

            builder.RegisterType<ItemSelectorBuilder>().AsSelf().SingleInstance();

            // Types are matched by the interface's simple name rather than by type identity, so
            // any implemented interface named IGroupContentViewModel qualifies, whatever its
            // namespace.
            builder.RegisterAssemblyTypes(typeof(Installer).Assembly)
                .Where(t => t.GetInterfaces().Any(i => i.Name == nameof(IGroupContentViewModel)))
                .As<IGroupContentViewModel>()
                .SingleInstance();

            // Registered outside the scan with fixed constructor arguments that tie it to the IODD
            // info document with sorting index 6; without SingleInstance it gets Autofac's default
            // per-dependency lifetime.
            builder.RegisterType<IoddVariableInfoGroupViewModel>()
                .As<IGroupContentViewModel>()
                .WithParameter("associatedDocTypes", new[] { typeof(Docs.IoddInfoDocViewModel) })
                .WithParameter("sortingIndex", 6);

            builder.RegisterAssemblyTypes(typeof(Installer).Assembly)
                .Where(t => t.GetInterfaces().Any(i => i.Name == nameof(IPage)))
                .As<IPage>()
                .SingleInstance();

            builder.RegisterAssemblyTypes(typeof(Installer).Assembly)
                .Where(t => t.GetInterfaces().Any(i => i.Name == nameof(IDocViewModel)))
                .As<IDocViewModel>()
                .SingleInstance();
        }
    }
}
