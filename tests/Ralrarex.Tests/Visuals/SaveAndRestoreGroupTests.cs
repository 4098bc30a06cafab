using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Autofac;
using Caliburn.Micro;
using Ralrarex.Common.App;
using Ralrarex.Common.Configuration;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.HelpTip;
using Ralrarex.Common.HelpTip.Descriptions;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.PersistentStorage;
using Ralrarex.Tests.Common;
using Ralrarex.Tests.Devices;
using Ralrarex.Tests.SensorPlugin;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SaveAndRestoreParameters;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SaveAndRestoreParameters.ParameterSection;
using Xunit;

namespace Ralrarex.Tests.Visuals
{
    /// <summary>
    /// The parameter setup group the sensor plugins register (save and restore of parameter sets,
    /// reset commands), on a plugin-style model of the master stand-in's sensor, with the program's
    /// configuration service. Storing a setup, restoring one and a reset each ask the user in a
    /// dialog, whose buttons hold WPF icons: those steps need WPF at run time.
    /// </summary>
    [Collection(AppDataCollection.Name)]
    public class SaveAndRestoreGroupTests
    {
        /// <summary>
        /// Device model that attaches only DeviceResetCommand, which gives the reset section a
        /// command to offer.
        /// </summary>
        public class ResettableModel(ISensor sensor, IVariableSyncManager syncManager, IDeviceCommandFactory commandFactory, IBuilderContainer builderContainer)
            : DeviceModelBase(sensor, syncManager, commandFactory, builderContainer)
        {
            protected override void AttachCommands() => AttachCommand<DeviceResetCommand>();
        }

        /// <summary>
        /// Help tip service stub: it shows nothing and reports every help source as invalid.
        /// </summary>
        private sealed class NoHelp : IHelpTipService
        {
            public void Show(string id, IHavePopup havePopup) { }
            public void Show(HelpTipDescription description, IHavePopup havePopup) { }
            public bool IsHelpSourceValid(string id) => false;
        }

        /// <summary>
        /// A new service on each call; every instance uses the default path configuration, which is
        /// what lets SetConfig below reach the group shown later.
        /// </summary>
        private static ConfigurationService Configuration() => new(new DefaultPathConfiguration(), new ConfigNamingConvention(), null);

        private static async Task<ParameterSetupGroupViewModel> ShowGroup(SensorOnStandIn setup, IContainer services, IResetSectionConfiguration resets)
        {
            // Only the event aggregator, the notification service and the configuration are
            // supplied; the other core services are null.
            var coreServices = new CoreServices(null, null, null, new EventAggregator(), null, new NotificationService(new EventAggregator()), Configuration());
            var help = new NoHelp();
            var group = new ParameterSetupGroupViewModel(coreServices, null, services.Resolve<IDeviceModelManager>(),
                new ParameterSectionFactory(help), new[] { typeof(object) }, new HelpTipServiceAllocator(help), resets);
            // The sensor is selected before activation, and Shown reads the activated group.
            group.UpdateCurrentItem(new Selected(setup.Sensor));
            await ((IActivate)group).ActivateAsync();
            return group;
        }

        private static (string Setups, int Selected, string Resets) Shown(ParameterSetupGroupViewModel group)
        {
            // Single() asserts that there is exactly one parameter section among the components
            // and exactly one reset section among the containers.
            var section = group.DeviceGroupComponents.OfType<ParameterSectionViewModel>().Single();
            var resets = group.DeviceGroupComponentContainers.OfType<BasicResetCommandsSectionViewModel>().Single();
            // Setup indices are joined with commas, for example "0,2"; reset buttons are joined by
            // their text, which gives an empty string when there are none.
            return (string.Join(",", section.ParameterSetups.Select(s => s.Index)), section.SelectedSetup.Index,
                string.Join(",", resets.DeviceGroupComponents.OfType<DeviceGroupButtonViewModel>().Select(b => b.Text)));
        }

        [Fact]
        public async Task The_group_shows_the_setups_kept_for_the_sensor_type_and_the_reset_commands_its_configuration_enables()
        {
            using var setup = new SensorOnStandIn((64, new byte[] { 0x01, 0xF4 }));
            using var services = DeviceModelTests.CreateServices(setup, typeof(ResettableModel));

            // With nothing stored yet, only slot 0 is listed, and the complete reset configuration
            // enables the device reset button.
            var first = Shown(await ShowGroup(setup, services, new CompleteResetSectionConfiguration()));
            // As storing a setup keeps them: the current settings in slot 0, a stored one in slot 2.
            var settings = new DefaultSensorParameterManager().ExportParameters(setup.Sensor);
            // Stores the exported settings in slots 0 and 2 under the sensor's compatibility ID;
            // the next group shown lists both.
            Configuration().SetConfig(new ParameterConfiguration { Setups = { new ParameterSetup(0, settings), new ParameterSetup(2, settings) } },
                setup.Sensor.CompatibilityId);
            // With the default reset configuration no reset button appears, so the second tuple
            // ends with an empty string.
            var later = Shown(await ShowGroup(setup, services, new DefaultResetSectionConfiguration()));

            Assert.Equal(("0", 0, "Device reset"), first);
            // Slot 0 stays selected even though slot 2 now exists.
            Assert.Equal(("0,2", 0, ""), later);
        }
    }
}
