/*
 * Registers the plugin as a singleton only when it is active. It also registers every concrete
 * class in this assembly with an interface named IDeviceFactory as a singleton IDeviceFactory.
 */
using Autofac;
using Autofac.Core.Registration;
using Ralrarex.Common.App;
using Ralrarex.Common.Devices;
using System.Linq;
using System.Reflection;

namespace Ralrarex.Plugins.Devices.Ixxat
{
    public class Installer : PluginInstaller
    {
        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterType<Plugin>().AsImplementedInterfaces()
                .OnlyIf(IsActive<Plugin>).SingleInstance();

            builder.RegisterAssemblyTypes(typeof(Installer).Assembly)
                .Where(t => t.GetInterfaces().Any(i => i.Name == nameof(IDeviceFactory)))
                .As<IDeviceFactory>()
                .SingleInstance();
        }
    }
}
