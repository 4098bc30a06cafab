/*
 * Registers the plugin and every IDeviceFactory implementation in this assembly with Autofac as
 * singletons, each only while the plugin is active.
 */
using System.Linq;
using Autofac;
using Ralrarex.Common.App;
using Ralrarex.Common.Devices;
using Module = Autofac.Module;

namespace Ralrarex.Plugins.IoLinkMasters.CMxxx
{
    public class Installer : PluginInstaller
    {
        protected override void Load(Autofac.ContainerBuilder builder)
        {
            builder.RegisterType<Plugin>().AsImplementedInterfaces().SingleInstance().OnlyIf(IsActive<Plugin>);
            builder.RegisterAssemblyTypes(typeof(Installer).Assembly)
                .Where(t => t.GetInterfaces().Any(i => i.Name == nameof(IDeviceFactory)))
                .As<IDeviceFactory>()
                .SingleInstance().OnlyIf(IsActive<Plugin>);
        }
    }
}
