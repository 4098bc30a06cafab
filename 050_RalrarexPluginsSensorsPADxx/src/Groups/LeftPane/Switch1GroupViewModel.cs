/*
 * Left-pane group for the first switch's parameters, shown next to any document deriving from
 * Switch1DocViewModelBase. The constructor assigns the group's help tip.
 * InitializeDeviceGroupComponents then builds an untitled section with text boxes for set point 1,
 * sensitivity and release delay and a combo box for output logic, then a section titled Polarity
 * holding a radio box. Each component is bound to the matching Ssc1 parameter fetched from the
 * device model.
 */
using Ralrarex.Common.Attributes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.ReleaseDelay;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.SetPoints;
using Ralrarex.Plugins.Sensors.PADxx.Docs.Bases;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Plugins.Sensors.PADxx.Help;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

namespace Ralrarex.Plugins.Sensors.PADxx.Groups.LeftPane
{
    [RalrarexItemKey(GroupAwareIds.Switch1Group)]
    public class Switch1GroupViewModel : DeviceGroupBaseViewModel<IPADxxDeviceModel>
    {
        private readonly IHelpTipServiceAllocator _helpTipServiceAllocator;

        public Switch1GroupViewModel(IDeviceModelManager deviceModelManager,
            IHelpTipServiceAllocator helpTipServiceAllocator) : base(deviceModelManager)
        {
            _helpTipServiceAllocator = helpTipServiceAllocator;
            // The group-level tip is assigned in the constructor, before any section exists; the
            // polarity section gets its own tip only once it is built.
            _helpTipServiceAllocator.Assign(this, HelpIds.SwitchGroup);
        }

        public override string DisplayName => GroupTitles.Switch1;

        public override int SortingIndex => 0;

        /// <summary>
        /// The item argument is not consulted; only the document's type decides, so
        /// Switch1MonitoringDocViewModel matches.
        /// </summary>
        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc) => doc is Switch1DocViewModelBase;

        protected override void InitializeDeviceGroupComponents()
        {
            // Components are added in this order: set point, sensitivity, release delay, then
            // output logic.
            var switch1ParameterSection = AddSection(new DeviceGroupEmptySectionViewModel());
            switch1ParameterSection.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<ISsc1SetPoint1Parameter>()));
            switch1ParameterSection.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<ISsc1SensitivityParameter>()));
            switch1ParameterSection.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<ISsc1ReleaseDelayParameter>()));
            switch1ParameterSection.AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<ISsc1OutputLogicParameter>()));

            var switch1ParameterSection2 = AddSection(new DeviceGroupSectionViewModel("Polarity"));
            switch1ParameterSection2.AddComponent(new DeviceGroupRadioBoxViewModel(DeviceModel.GetParameter<ISsc1PolarityParameter>()));
            // Assigned after the radio box is added, attaching the polarity help tip to the whole
            // section rather than to the single control.
            _helpTipServiceAllocator.Assign(switch1ParameterSection2, HelpIds.Polarity);
        }
    }
}
