/*
 * Registers the plugin, the device factories and the server coordinator with Autofac as single
 * instances, each only while the Plugin is active.
 */
using System.Linq;
using System.Reflection;
using Autofac;
using Ralrarex.Common.App;
using Ralrarex.Common.Devices;

namespace Ralrarex.Plugins.IoLinkMasters.Elnero;

public class Installer : PluginInstaller
{
    protected override void Load(ContainerBuilder builder)
    {
        builder.RegisterType<Plugin>().AsImplementedInterfaces().OnlyIf(IsActive<Plugin>).SingleInstance();
        // Matches the factory interface by its simple name, so any type in this assembly with an
        // interface named IDeviceFactory is registered as IDeviceFactory.
        builder.RegisterAssemblyTypes(typeof(Installer).Assembly)
            .OnlyIf(IsActive<Plugin>)
            .Where(t => t.GetInterfaces().Any(i => i.Name == nameof(IDeviceFactory)))
            .As<IDeviceFactory>()
            .SingleInstance();
        builder.RegisterType<ServerCoordinator>().As<IServerCoordinator>().As<IStartableComponent>()
            .OnlyIf(IsActive<Plugin>)
            .SingleInstance();
    }
}
