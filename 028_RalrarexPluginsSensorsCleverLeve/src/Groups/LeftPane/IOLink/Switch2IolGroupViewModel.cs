/*
 * Builds the left-pane group for the second switch on IO-Link sensors. Besides what the shared
 * base adds, it appends an "Analog zoom" section and a "Reverse output" section when the device
 * has the switch-2 output setting and zoom-from parameters. Both sections show only while that
 * setting is in its 4-20 mA analog state. The help-tip allocator is kept here so the zoom section
 * can be tied to the analog output help entry.
 */
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.CleverLevel.Docs.Monitoring.SubDocs.Switch.SubDocs;
using Ralrarex.Plugins.Sensors.CleverLevel.Docs.Parametrization.SubDocs.Switch.SubDocs;
using Caliburn.Micro;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Plugins.Sensors.CleverLevel.TypeDefinition;
using Ralrarex.Plugins.Sensors.CleverLevel.Help;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Plugins.Sensors.CleverLevel.Parameters;
using Ralrarex.Visuals.SensorPlugin.VisibilityConditions;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Groups.LeftPane.IOLink
{
    public class Switch2IolGroupViewModel : SwitchIolGroupViewModelBase
    {
        /// <summary>
        /// Kept as well as being passed to the base, because InitializeDeviceGroupComponents
        /// assigns a help tip itself.
        /// </summary>
        private readonly IHelpTipServiceAllocator _helpTipServiceAllocator;

        public Switch2IolGroupViewModel(IDeviceModelManager deviceModelManager, IHelpTipServiceAllocator helpTipServiceAllocator, IWindowManager windowManager)
            : base(deviceModelManager, helpTipServiceAllocator, windowManager)
        {
            _helpTipServiceAllocator = helpTipServiceAllocator;
        }

        protected override Switches SwitchType => Switches.Switch2;

        public override string DisplayName => GroupTitles.Switch2;
        /// <summary>
        /// Index 1 sorts this group right after the Switch1 group.
        /// </summary>
        public override int SortingIndex => 1;

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            return item.ItemModel is IIoLinkSensor &&
                doc is Switch2ParametrizationDocViewModel or Switch2MonitoringDocViewModel;
        }

        protected override void InitializeDeviceGroupComponents()
        {
            // Runs before the base initialization, so _switch2OutputSettingsParameter is already
            // set when base.InitializeDeviceGroupComponents runs.
            InitSwitch2OutputSettingsParameter();

            base.InitializeDeviceGroupComponents();

            if (DeviceModel.HasParameter<Switch2OutputSettingsParameter>()
                && DeviceModel.HasParameter<AnalogZoomFromParameter>())
            {
                // One condition object is shared by both new sections, so they appear and
                // disappear together whenever the output setting enters or leaves Analog4To20mA.
                var condition = new StateVisibilityCondition(DeviceModel.GetParameter<Switch2OutputSettingsParameter>(),
                    Switch2OutputSettingsParameter.States.Analog4To20mA);

                var analogZoomSection = AddSection(new DeviceGroupSectionViewModel("Analog zoom"));

                // Only the zoom section gets the AnalogOutput help tip; the reverse section gets
                // none.
                _helpTipServiceAllocator.Assign(analogZoomSection, HelpIds.AnalogOutput);

                analogZoomSection.AddComponent(
                        new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<AnalogZoomFromParameter>()));

                analogZoomSection.AddComponent(
                        new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<AnalogZoomToParameter>()));

                analogZoomSection.VisibilityCondition = condition;

                var reverseAnalogOutput = AddSection(new DeviceGroupSectionViewModel("Reverse output"));

                reverseAnalogOutput.AddComponent(
                    new DeviceGroupRadioButtonsViewModel(DeviceModel.GetParameter<ReverseAnalogOutputParameter>()));

                reverseAnalogOutput.VisibilityCondition = condition;
            }
        }

        private void InitSwitch2OutputSettingsParameter()
        {
            // Leaves the field untouched when the device lacks the parameter.
            if (DeviceModel.HasParameter<Switch2OutputSettingsParameter>())
            {
                _switch2OutputSettingsParameter = DeviceModel.GetParameter<Switch2OutputSettingsParameter>();
            }
        }
    }
}
