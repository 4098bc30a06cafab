using System.IO;
using System.Linq;
using System.Reflection;
using Autofac;
using Ralrarex.Common.App;
using Ralrarex.Common.Devices;
using Ralrarex.Common.IoLink.Configuration;

namespace Ralrarex.Plugins.IoLinkMasters.Lorsavo
{
    /// <summary>
    /// Registers the plugin's types in the Autofac container when the plugin is active. Device
    /// factories are picked up by interface name and registered as shared singletons.
    /// </summary>
    public class Installer : PluginInstaller
    {
        protected override void Load(ContainerBuilder builder)
        {
            // Adds this assembly to Caliburn's assembly source, so views and view models in it can
            // be found.
            global::Caliburn.Micro.AssemblySource.Instance.Add(Assembly.GetAssembly(typeof(Installer)));
            builder.RegisterType<Plugin>()
                .OnlyIf(IsActive<Plugin>)
                .AsImplementedInterfaces()
                .SingleInstance();
            builder.RegisterAssemblyTypes(typeof(Installer).Assembly)
                .OnlyIf(IsActive<Plugin>)
                .Where(t => t.GetInterfaces().Any(i => i.Name
                    == nameof(IDeviceFactory)))
                .As<IDeviceFactory>()
                .As<IRequirePortsConfiguration>()
                .SingleInstance();
            // Registered without SingleInstance, so each resolve creates a new handler, and each
            // handler subscribes itself to the event aggregator.
            builder.RegisterType<FirmwareUpdateHandler>().As<IFirmwareUpdateHandler>();
            builder.RegisterType<FirmwareUpdateChecker>().As<IFirmwareUpdateChecker>()
                .WithParameter("firmwareSearchPath",
                    Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) ?? string.Empty);
        }
    }
}
