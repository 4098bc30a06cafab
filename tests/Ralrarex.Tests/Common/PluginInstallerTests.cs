using System;
using System.IO;
using Autofac;
using Ralrarex.Common.App;
using Ralrarex.Common.PluginInterfaces;
using Xunit;

namespace Ralrarex.Tests.Common
{
    public class PluginInstallerTests
    {
        private class Plugin
        {
        }

        private class Installer : PluginInstaller
        {
            protected override void Load(ContainerBuilder builder)
            {
                builder.RegisterType<Plugin>().OnlyIf(IsActive<Plugin>).SingleInstance();
            }
        }

        [Fact]
        public void PluginSwitchedOffByTheUserIsNotRegistered()
        {
            var file = Path.Combine(Path.GetTempPath(), $"inactive-plugins-{Guid.NewGuid():N}.json");
            var info = new PluginInfo("Plugin", "plugin", new Version(1, 0), "Addons", typeof(Plugin).FullName);
            try
            {
                var plugins = Activation(file);
                Assert.True(plugins.IsActive(info));
                plugins.DeactivatePlugin(info);

                Assert.False(Build(Activation(file)).IsRegistered<Plugin>());

                // As the plugin screen does: it shows the state before the user switches the plugin on.
                var service = Activation(file);
                Assert.False(service.IsActive(info));
                service.ActivatePlugin(info);
                Assert.True(Build(Activation(file)).IsRegistered<Plugin>());
            }
            finally
            {
                File.Delete(file);
            }
        }

        private static PluginActivationService Activation(string file) => new PluginActivationService(new JsonFilePluginActivationStorage(file));

        private static IContainer Build(IPluginActivationService activation)
        {
            var builder = new ContainerBuilder();
            builder.RegisterModule(new Installer { PluginActivationService = activation });
            return builder.Build();
        }
    }
}
