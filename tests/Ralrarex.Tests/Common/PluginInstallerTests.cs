using System.Collections.Generic;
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

        private class Storage : IPluginActivationStorage
        {
            public List<PluginInfo> Inactive { get; } = new List<PluginInfo>();
            public IEnumerable<PluginInfo> LoadInactivePlugins() => Inactive;
            public void StoreInactivePlugins(IEnumerable<PluginInfo> inactivePlugins) { }
        }

        [Fact]
        public void PluginSwitchedOffByTheUserIsNotRegistered()
        {
            var storage = new Storage();
            var info = new PluginInfo("Plugin", "plugin", new System.Version(1, 0), "Addons", typeof(Plugin).FullName);
            storage.Inactive.Add(info);

            Assert.False(Build(new PluginActivationService(storage)).IsRegistered<Plugin>());

            // As the plugin screen does: it shows the state before the user switches the plugin on.
            var service = new PluginActivationService(storage);
            Assert.False(service.IsActive(info));
            service.ActivatePlugin(info);
            Assert.True(Build(service).IsRegistered<Plugin>());
        }

        private static IContainer Build(IPluginActivationService activation)
        {
            var builder = new ContainerBuilder();
            builder.RegisterModule(new Installer { PluginActivationService = activation });
            return builder.Build();
        }
    }
}
