/*
 * Defines the left-pane group for the second switch of the CleverLevelFlexDeviceModel0x0BC0
 * device, built like the Switch1 group. It adds Analog zoom and Reverse output sections after the
 * base components, but only when the device model has both Switch2OutputSettingsParameter and
 * AnalogZoomFromParameter. Both sections share one visibility condition tied to the output setting
 * state Analog4To20mA. The help tip allocator is stored at construction so a help tip can be
 * attached to the zoom section.
 */
using Ralrarex.Common.Flex.Devices;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.CleverLevel.Docs.Monitoring.SubDocs.Switch.SubDocs;
using Ralrarex.Plugins.Sensors.CleverLevel.Help;
using Ralrarex.Plugins.Sensors.CleverLevel.Parameters;
using Ralrarex.Plugins.Sensors.CleverLevel.TypeDefinition;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.VisibilityConditions;

namespace Ralrarex.Plugins.Sensors.CleverLevel.Groups.LeftPane.Flex.PL20
{
    public class Switch2FlexGroupViewModel : SwitchFlexGroupViewModelBase
    {
        /// <summary>
        /// Stored so that InitializeDeviceGroupComponents, which runs after construction, can
        /// assign help to the Analog zoom section.
        /// </summary>
        private readonly IHelpTipServiceAllocator _helpTipServiceAllocator;

        public Switch2FlexGroupViewModel(IDeviceModelManager deviceModelManager, IHelpTipServiceAllocator helpTipServiceAllocator, Caliburn.Micro.IWindowManager windowManager)
            :base(deviceModelManager, helpTipServiceAllocator, windowManager)
        {
            _helpTipServiceAllocator = helpTipServiceAllocator;
        }

        protected override Ralrarex.Plugins.Sensors.CleverLevel.TypeDefinition.Switches SwitchType => Switches.Switch2;
        public override string DisplayName => GroupTitles.Switch2;
        public override int SortingIndex => 1;

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            if (!(item.ItemModel is IFlexSensor itemModel))
                return false;

            if (DeviceModelManager.GetDeviceModelFor(itemModel) is not CleverLevelFlexDeviceModel0x0BC0)
                return false;

            // Accepts the switch 2 parametrization or monitoring document only.
            return (doc is Docs.Parametrization.SubDocs.Switch.SubDocs.Switch2ParametrizationDocViewModel || 
                    doc is Switch2MonitoringDocViewModel) ? true : false;
        }

        protected override void InitializeDeviceGroupComponents()
        {
            // The base components are added first, so the two analog sections are appended after
            // them.
            base.InitializeDeviceGroupComponents();

            // The guard checks only these two parameters. AnalogZoomToParameter and
            // ReverseAnalogOutputParameter are read inside without their own checks.
            if (DeviceModel.HasParameter<Switch2OutputSettingsParameter>() && 
                DeviceModel.HasParameter<AnalogZoomFromParameter>())
            {
                // A single condition object is shared by both sections, so they follow the
                // Analog4To20mA state of the switch 2 output setting together.
                var analog4To20mACondition = new StateVisibilityCondition(DeviceModel.GetParameter<Switch2OutputSettingsParameter>(), SwitchOutputSettingsParameterBase.States.Analog4To20mA);

                var section = AddSection<DeviceGroupSectionViewModel>(new DeviceGroupSectionViewModel("Analog zoom"));
                _helpTipServiceAllocator.Assign(section, HelpIds.AnalogOutput);
                // The From and To values each get a text box, From first.
                section.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<AnalogZoomFromParameter>()));
                section.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<AnalogZoomToParameter>()));
                section.VisibilityCondition = analog4To20mACondition;
                // The section variable is reused here. The first section has already been added,
                // given help and given its condition.
                section = AddSection<DeviceGroupSectionViewModel>(new DeviceGroupSectionViewModel("Reverse output"));
                section.AddComponent(new DeviceGroupRadioButtonsViewModel(DeviceModel.GetParameter<ReverseAnalogOutputParameter>()));
                section.VisibilityCondition = analog4To20mACondition;
            }
        }
    }
}
