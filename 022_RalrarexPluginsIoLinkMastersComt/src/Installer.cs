/*
 * Registers the plugin's parts with Autofac. The Plugin object and every assembly type with an
 * interface named IDeviceFactory are registered as singletons, but only while the plugin is
 * active; the factories are matched by interface name, not by type.
 */
using System.IO;
using System.Linq;
using Autofac;
using Ralrarex.Common.App;
using Ralrarex.Common.Configuration;
using Ralrarex.Common.Devices;
using Ralrarex.Common.HelpTip.Storage;
using Ralrarex.Common.Protocols.Dcp;

namespace Ralrarex.Plugins.IoLinkMasters.Comtrol
{
    public class Installer : PluginInstaller
    {
        protected override void Load(ContainerBuilder builder)
        {
            // register the plugin object
            builder.RegisterType<Plugin>()
                .OnlyIf(IsActive<Plugin>)
                .AsImplementedInterfaces().SingleInstance();

            // register the device factory
            builder.RegisterAssemblyTypes(typeof(Installer).Assembly)
                .OnlyIf(IsActive<Plugin>)
                .Where(t => t.GetInterfaces().Any(i => i.Name == "IDeviceFactory"))
                .As<IDeviceFactory>()
                .SingleInstance();

            // This registration has no OnlyIf condition, so the tooltip storage for the plugin's
            // Help folder is registered even when the plugin is inactive.
            builder.RegisterType<HelpTipStorage>().As<IHelpTipStorage>()
                .WithParameter("id", "Comtrol")
                .WithParameter("path",
                        Path.Combine(PathConfiguration.PluginFolder, @"IoLinkMasters\Comtrol\Help\Tooltips"))
                .SingleInstance();
        }
    }
}
