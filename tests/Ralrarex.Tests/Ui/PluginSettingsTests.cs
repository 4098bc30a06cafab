/*
 * Checks that switching a plugin off in the settings dialog lasts across container builds. Three
 * containers are built one after another over the same data path. The first switches the Belden
 * plugin off. The second has neither that plugin nor its device factory, while the CMxxx factory
 * still loads, and it switches Belden back on. The third has Belden again. The file named by
 * ContainerConfiguration.InactivePluginsFileName is the state the builds share, and the finally
 * block deletes it so later cases start with no plugin switched off.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autofac;
using Ralrarex.Common.Configuration;
using Ralrarex.Common.Devices;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Tests.Common;
using Ralrarex.Ui.Registrations;
using Ralrarex.Ui.ViewModels;
using Xunit;
using Belden = Ralrarex.Plugins.IoLinkMasters.Belden;

namespace Ralrarex.Tests.Ui
{
    [Collection(AppDataCollection.Name)]
    public class PluginSettingsTests
    {
        [Fact]
        public void PluginSwitchedOffInTheSettingsIsNotLoadedAtTheNextStart()
        {
            // The path is worked out before the try so that the finally block can delete the file
            // even when an assertion fails partway through.
            var inactivePlugins = Path.Combine(new DefaultPathConfiguration().DataPath, ContainerConfiguration.InactivePluginsFileName);
            try
            {
                using (var container = StartTests.BuildContainer())
                {
                    var belden = container.Resolve<SettingsBoxDialogViewModel>().PluginScreen.PluginViewModels
                        .Single(p => p.Name == container.Resolve<IEnumerable<IPlugin>>().OfType<Belden.Plugin>().Single().PluginDisplayName);
                    Assert.True(belden.IsEnabled);

                    belden.IsEnabled = false;
                    Assert.False(belden.IsEnabled);
                }

                using (var nextStart = StartTests.BuildContainer())
                {
                    Assert.Empty(nextStart.Resolve<IEnumerable<IPlugin>>().OfType<Belden.Plugin>());
                    Assert.Empty(nextStart.Resolve<IEnumerable<IDeviceFactory>>().OfType<Belden.DeviceFactory>());
                    Assert.NotEmpty(nextStart.Resolve<IEnumerable<IDeviceFactory>>().OfType<Ralrarex.Plugins.IoLinkMasters.CMxxx.DeviceFactory>());

                    // The settings still list it, switched off, so it can be switched on again.
                    var listed = nextStart.Resolve<SettingsBoxDialogViewModel>().PluginScreen.PluginViewModels
                        .Single(p => p.Category == "IO-Link Masters" && !p.IsEnabled);
                    listed.IsEnabled = true;
                }

                using (var thirdStart = StartTests.BuildContainer())
                {
                    Assert.Single(thirdStart.Resolve<IEnumerable<IPlugin>>().OfType<Belden.Plugin>());
                }
            }
            finally
            {
                File.Delete(inactivePlugins);
            }
        }
    }
}
