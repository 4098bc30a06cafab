/*
 * Defines the group for the second switch, which adds analog-output handling on top of the shared
 * switch sections. Before the base class builds its sections, it stores the Switch2 output
 * settings parameter in the base's protected field. The base's visibility logic then hides the
 * switching sections whenever that output is in an analog state. It then appends analog zoom and
 * reverse-output sections that show only in the 4 to 20 mA analog state.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.CleverLevel.Docs.Monitoring.SubDocs.Switch.SubDocs;
using Ralrarex.Plugins.Sensors.CleverLevel.Docs.Parametrization.SubDocs.Switch.SubDocs;
using Ralrarex.Plugins.Sensors.CleverLevel.Parameters;
using Ralrarex.Plugins.Sensors.CleverLevel.TypeDefinition;
using Ralrarex.Visuals.HelpTip.Service;
using Caliburn.Micro;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.VisibilityConditions;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Groups
{
    public class Switch2GroupViewModel : SwitchGroupViewModelBase
    {
        /// <summary>
        /// Kept here as well because the base class's own allocator field is private.
        /// </summary>
        private readonly IHelpTipServiceAllocator _helpTipServiceAllocator;

        public Switch2GroupViewModel(IDeviceModelManager deviceModelManager, IHelpTipServiceAllocator helpTipServiceAllocator, IWindowManager windowManager) : base(deviceModelManager, helpTipServiceAllocator, windowManager)
        {
            _helpTipServiceAllocator = helpTipServiceAllocator;
        }

        protected override Switches SwitchType => Switches.Switch2;
        public override string DisplayName => GroupTitles.Switch2;
        public override int SortingIndex => 1;

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            return doc is Switch2ParametrizationDocViewModel ||
                   doc is Switch2MonitoringDocViewModel;
        }

        /// <summary>
        /// Order matters here. The output settings parameter must be stored before the base call,
        /// because the base reads that field while it assigns each section's visibility condition.
        /// Storing it afterwards would leave the switching sections without the non-analog
        /// condition.
        /// </summary>
        protected override void InitializeDeviceGroupComponents()
        {
            InitSwitch2OutputSettingsParameter();

            base.InitializeDeviceGroupComponents();
            
            // Devices that lack the output settings parameter or the analog zoom-from parameter
            // get only the base sections.
            if (!DeviceModel.HasParameter<Switch2OutputSettingsParameter>() || !DeviceModel.HasParameter<AnalogZoomFromParameter>())
            {
                return;
            }

            // One condition instance is shared by both analog sections, so they appear together,
            // and only while the output setting is in the 4 to 20 mA analog state.
            var analogOutputStateVisibilityCondition = new StateVisibilityCondition(DeviceModel.GetParameter<Switch2OutputSettingsParameter>(), SwitchOutputSettingsParameterBase.States.Analog4To20mA);

            var analogOutputSection = AddSection<DeviceGroupSectionViewModel>(new DeviceGroupSectionViewModel("Analog zoom"));
            _helpTipServiceAllocator.Assign(analogOutputSection, Help.HelpIds.AnalogOutput);
            analogOutputSection.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<AnalogZoomFromParameter>()));
            analogOutputSection.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<AnalogZoomToParameter>()));
            analogOutputSection.VisibilityCondition = analogOutputStateVisibilityCondition;

            var analogOutputReverseSection = AddSection<DeviceGroupSectionViewModel>(new DeviceGroupSectionViewModel("Reverse output"));
            analogOutputReverseSection.AddComponent(new DeviceGroupRadioButtonsViewModel(DeviceModel.GetParameter<ReverseAnalogOutputParameter>()));
            analogOutputReverseSection.VisibilityCondition = analogOutputStateVisibilityCondition;
        }

        private void InitSwitch2OutputSettingsParameter()
        {
            if (DeviceModel.HasParameter<Switch2OutputSettingsParameter>())
            {
                _switch2OutputSettingsParameter = DeviceModel.GetParameter<Switch2OutputSettingsParameter>();
            }
        }
    }
}
