using System;
using System.Threading.Tasks;
using Autofac;
using Caliburn.Micro;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.ProcessValueAdjustment.Customer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Reflector.Ssc1;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Pdo;
using Ralrarex.Tests.Common;
using Ralrarex.Tests.Devices;
using Ralrarex.Tests.SensorPlugin;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels;
using Ralrarex.Visuals.SensorPlugin.VisibilityConditions;
using Xunit;

namespace Ralrarex.Tests.Visuals
{
    /// <summary>
    /// A sensor plugin's parameter group, built as the plugins build theirs (a device model of the
    /// plugin, a group on DeviceGroupBaseViewModel with a section of components), on the sensor of
    /// the master stand-in. The program hands a group the selected item and activates it.
    /// </summary>
    [Collection(AppDataCollection.Name)]
    public class SensorPluginGroupTests
    {
        public class TransducerModel(ISensor sensor, IVariableSyncManager syncManager, IDeviceCommandFactory commandFactory, IBuilderContainer builderContainer)
            : DeviceModelBase(sensor, syncManager, commandFactory, builderContainer)
        {
            protected override void AttachParameters()
            {
                // The group finds this parameter by its interface, ICsNominalSensitivityParameter,
                // not by this concrete type.
                AttachParameter<CsNominalSensitivityParameter>().WithVariableId("V_Scale").WithSubIndex(0);
                AttachParameter<CsTransducerOffsetParameter>().WithVariableId("V_Gain").WithSubIndex(0);
            }
        }

        /// <summary>
        /// A switching sensor whose reflector sensitivity belongs to switching channel 1 only.
        /// </summary>
        public class ReflectorModel(ISensor sensor, IVariableSyncManager syncManager, IDeviceCommandFactory commandFactory, IBuilderContainer builderContainer)
            : DeviceModelBase(sensor, syncManager, commandFactory, builderContainer)
        {
            /// <summary>
            /// Attaches only the channel-1 reflector parameter, so a channel-2 provider finds
            /// nothing to assign.
            /// </summary>
            protected override void AttachParameters()
            {
                AttachParameter<Ssc1ReflectorSensitivityParameter>().WithVariableId("V_Scale").WithSubIndex(0);
            }
        }

        /// <summary>
        /// As a plugin's group: the nominal sensitivity is edited in a text box, the offset is shown
        /// read-only and only while a sensitivity is set.
        /// </summary>
        public class TransducerGroup(IDeviceModelManager deviceModelManager) : DeviceGroupBaseViewModel<TransducerModel>(deviceModelManager)
        {
            public DeviceGroupSectionViewModel Section { get; private set; }
            public DeviceGroupTextAndTextBoxViewModel Sensitivity { get; private set; }
            public DeviceGroupTextAndTextBlockParameterNumericViewModel Offset { get; private set; }
            /// <summary>
            /// Exposes the protected DeviceModel so a test can start the model's cyclic update.
            /// </summary>
            public TransducerModel Model => DeviceModel;

            public override string DisplayName => "Transducer";

            /// <summary>
            /// Claims every item, so any selected sensor gets this group.
            /// </summary>
            public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc) => true;

            /// <summary>
            /// Runs when the group is set up for a model, so DeviceModel is already set here.
            /// </summary>
            protected override void InitializeDeviceGroupComponents()
            {
                var sensitivity = DeviceModel.GetParameter<ICsNominalSensitivityParameter>();
                Section = AddSection(new DeviceGroupSectionViewModel("Customer settings"));
                Sensitivity = Section.AddComponent(new DeviceGroupTextAndTextBoxViewModel(sensitivity));
                Offset = Section.AddComponent(new DeviceGroupTextAndTextBlockParameterNumericViewModel(DeviceModel.GetParameter<ICsTransducerOffsetParameter>()));
                // With invert, the offset stays visible only while the sensitivity is not 0; the
                // second test writes 0 and expects it hidden.
                Offset.AddVisibilityCondition(new ValueVisibilityCondition(sensitivity, 0, invert: true));
            }
        }

        /// <summary>
        /// The selected item the page hands its groups (the item selector's view models hold WPF
        /// layout values, so the sensor is handed in this holder).
        /// </summary>

        private static async Task<TransducerGroup> ShowGroup(SensorOnStandIn setup, IContainer services)
        {
            // The sensor is handed over before activation, so activation can set up the group for
            // that sensor's model.
            var group = new TransducerGroup(services.Resolve<IDeviceModelManager>());
            group.UpdateCurrentItem(new Selected(setup.Sensor));
            await ((IActivate)group).ActivateAsync();
            // Without this pass the components would show nothing read from the device yet.
            await setup.SyncEngine.TriggerUpdate();
            return group;
        }

        [Fact]
        public async Task A_parameter_group_shows_the_device_values_and_writes_the_value_edited_in_its_text_box()
        {
            // Parameter 70 holds the sensitivity and 66 the offset; the assertions expect them
            // shown as 2.5 and 1.5.
            using var setup = new SensorOnStandIn((70, new byte[] { 0x40, 0x20, 0x00, 0x00 }), (66, new byte[] { 0x3F, 0xC0, 0x00, 0x00 }));
            using var services = DeviceModelTests.CreateServices(setup, typeof(TransducerModel));
            var group = await ShowGroup(setup, services);

            // The texts are captured before the edit, because confirming the input changes the
            // sensitivity's display.
            var shown = (group.Sensitivity.DescriptionText, group.Sensitivity.DisplayText, group.Offset.DescriptionText, group.Offset.ParameterValueText);
            group.Sensitivity.ValueBoxVm.SetText("4");
            // Confirming the text writes it to the device; the write is checked by reading
            // parameter 70 back.
            await group.Sensitivity.ValueBoxVm.InputConfirmed();

            Assert.Equal(("Nominal sensitivity:", "2.5", "Offset:", "1.5"), shown);
            Assert.Equal(new byte[] { 0x40, 0x80, 0x00, 0x00 }, setup.Device.ReadParameter(70, 0, 32));
            // After the write the display shows the value with one decimal, 4.0, not the typed
            // "4".
            Assert.Equal("4.0", group.Sensitivity.DisplayText);
        }

        [Fact]
        public async Task A_component_is_hidden_while_its_visibility_condition_fails_and_read_only_while_device_access_is_restricted()
        {
            using var setup = new SensorOnStandIn((70, new byte[] { 0x40, 0x20, 0x00, 0x00 }), (66, new byte[] { 0x3F, 0xC0, 0x00, 0x00 }));
            using var services = DeviceModelTests.CreateServices(setup, typeof(TransducerModel));
            var group = await ShowGroup(setup, services);
            var withSensitivity = group.Offset.IsVisible;

            // As the device page does when it is shown: the model's parameters update cyclically
            // (the sensitivity every second), on the sync manager's pass a second later.
            ((ISyncable)group.Model).StartCyclicUpdate();
            // Zeroing parameter 70 on the device alone changes nothing shown until a sync pass
            // reads it.
            setup.Device.WriteParameter(70, 0, new byte[] { 0, 0, 0, 0 });
            ((VariableSyncEngine)setup.SyncEngine).Now = () => DateTime.Now.AddSeconds(2);
            await setup.SyncEngine.TriggerUpdate();
            // Only the offset hides; the sensitivity and the section around it stay visible.
            var withoutSensitivity = (group.Offset.IsVisible, group.Sensitivity.IsVisible, group.Section.IsVisible);
            // Restricting access makes the text box read-only and disabled, and marks the whole
            // group read-only.
            group.RestrictDeviceAccess(true);
            var restricted = (group.Sensitivity.IsReadOnly, group.Sensitivity.ValueBoxVm.IsEnabled, group.IsReadOnly);
            group.RestrictDeviceAccess(false);

            Assert.True(withSensitivity);
            Assert.Equal((false, true, true), withoutSensitivity);
            Assert.Equal((true, false, true), restricted);
            // Lifting the restriction enables the text box again.
            Assert.Equal((false, true), (group.Sensitivity.IsReadOnly, group.Sensitivity.ValueBoxVm.IsEnabled));
        }

        [Fact]
        public async Task A_button_whose_command_fails_is_enabled_again_and_reports_that_it_finished()
        {
            var finished = 0;
            // The command throws at once; the second delegate counts how often the button reports
            // that it finished.
            var button = new DeviceGroupButtonViewModel("Reset", () => throw new InvalidOperationException("no answer"), () => finished++);

            // The command's exception reaches the caller of ButtonPressed.
            await Assert.ThrowsAsync<InvalidOperationException>(button.ButtonPressed);

            // Even though the command failed, the button is no longer read-only and the finished
            // callback ran exactly once.
            Assert.Equal((false, 1), (button.IsReadOnly, finished));
        }

        [Fact]
        public void A_negated_signal_switch_shows_the_same_state_however_often_it_is_refreshed()
        {
            // A transmitter signal is built with no device behind it, so the switch depends only
            // on the signal and its flag.
            var signal = (ITransmitterSignal)TransmitterPdoSignal.GetBuilder().Build(null);
            var toggle = new DeviceGroupTextAndToggleSwitchViewModel("Transmitter", signal, true);

            // Refreshing twice must not flip the switch again; both reads are expected checked.
            toggle.UpdateDisplayedValues();
            var first = toggle.IsToggleChecked;
            toggle.UpdateDisplayedValues();

            Assert.Equal((true, true), (first, toggle.IsToggleChecked));
        }

        [Fact]
        public void The_reflector_settings_of_a_switching_channel_are_offered_only_when_the_device_has_those_of_that_channel()
        {
            using var setup = new SensorOnStandIn();
            using var services = DeviceModelTests.CreateServices(setup, typeof(ReflectorModel));
            var model = services.Resolve<IDeviceModelManager>().GetDeviceModelFor(setup.Sensor);

            // One provider per switching channel over the same model; both are disposed at the end
            // of the test.
            using var channel1 = new SscParameterProvider(model, SscType.Ssc1);
            using var channel2 = new SscParameterProvider(model, SscType.Ssc2);

            // Only channel 1 finds a reflector sensitivity parameter, because ReflectorModel
            // attaches only the Ssc1 one.
            Assert.Equal((true, false), (channel1.ReflectorSensitivityParameterIsAssigned, channel2.ReflectorSensitivityParameterIsAssigned));
        }
    }
}
