/*
 * Builds a container from a single SensorPluginInstaller subclass whose Load calls two of the base
 * class's helpers, then checks what those helpers register. The first is a group view model tied
 * to one document type. The second is help-tip storage rooted in the common sensor plugin folder.
 * The three empty nested classes exist only to be distinct types.
 */
using System.Linq;
using Autofac;
using Ralrarex.Common.App;
using Ralrarex.Common.HelpTip.Storage;
using Ralrarex.Common.PluginInterfaces;
using Xunit;

namespace Ralrarex.Tests.Common
{
    public class SensorPluginInstallerTests
    {
        private class StatesGroupViewModel : GroupContentViewModelBase
        {
        }

        private class MonitoringDoc : DocViewModelBase
        {
        }

        private class ParametrizationDoc : DocViewModelBase
        {
        }

        private class Installer : SensorPluginInstaller
        {
            protected override void Load(ContainerBuilder builder)
            {
                RegisterHelpTipStorage(builder);
                // Registering the group with a document dependency makes IsGroupAssociatedWith
                // true only for MonitoringDoc, even with a null item, as the assertions show.
                RegisterGroupContentViewModelWithDocDependency<StatesGroupViewModel, MonitoringDoc>(builder);
            }
        }

        [Fact]
        public void GroupIsShownOnlyBesideItsDocumentAndHelpTipsComeFromThePluginFolder()
        {
            var builder = new ContainerBuilder();
            builder.RegisterModule(new Installer());
            using var container = builder.Build();

            var group = container.Resolve<IGroupContentViewModel>();
            Assert.True(group.IsGroupAssociatedWith(null, new MonitoringDoc()));
            Assert.False(group.IsGroupAssociatedWith(null, new ParametrizationDoc()));

            var storage = container.Resolve<IHelpTipStorage>();
            Assert.Equal("Common", storage.Id);
            // Building the expected suffix with Path.Combine lets the check hold with either path
            // separator.
            Assert.EndsWith(System.IO.Path.Combine("Plugins", "Sensors", "Common", "Help", "Tooltips"), storage.Path);
        }
    }
}
