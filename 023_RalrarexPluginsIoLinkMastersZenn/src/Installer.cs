/*
 * Registers the plugin, and every type in this assembly that implements IDeviceFactory, in the
 * Autofac container. Each registration is a single instance and applies only when IsActive<Plugin>
 * allows it.
 */
using System.Linq;
using Autofac;
using Ralrarex.Common.App;
using Ralrarex.Common.Devices;

namespace Ralrarex.Plugins.IoLinkMasters.Zennetra
{
    public class Installer : PluginInstaller
    {
        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterType<Plugin>().OnlyIf(IsActive<Plugin>).AsImplementedInterfaces().SingleInstance();
            // Factories are matched by the interface's simple name rather than its type, so any
            // interface named IDeviceFactory qualifies.
            builder.RegisterAssemblyTypes(typeof(Installer).Assembly)
                .OnlyIf(IsActive<Plugin>)
                .Where(t => t.GetInterfaces().Any(i => i.Name == nameof(IDeviceFactory)))
                .As<IDeviceFactory>()
                .SingleInstance();
        }
    }
}
