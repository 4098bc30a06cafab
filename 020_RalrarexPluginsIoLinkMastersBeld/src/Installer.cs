/*
 * Registers the plugin and this assembly's device factories with Autofac as singletons, both only
 * when IsActive<Plugin> allows it.
 */
using System.Linq;

using Autofac;

using Ralrarex.Common.App;
using Ralrarex.Common.Devices;

namespace Ralrarex.Plugins.IoLinkMasters.Belden
{
    public class Installer : PluginInstaller
    {
        protected override void Load(ContainerBuilder builder)
        {
            // Register the plugin
            builder.RegisterType<Plugin>()
                .AsImplementedInterfaces()
                .OnlyIf(IsActive<Plugin>)
                .SingleInstance();

            // Register the device factory as an IDeviceFactory
            builder.RegisterAssemblyTypes(typeof(Installer).Assembly)
                .OnlyIf(IsActive<Plugin>)
                .Where(t => t.GetInterfaces().Any(i => i.Name == "IDeviceFactory"))
                .As<IDeviceFactory>()
                .SingleInstance();
        }
    }
}
