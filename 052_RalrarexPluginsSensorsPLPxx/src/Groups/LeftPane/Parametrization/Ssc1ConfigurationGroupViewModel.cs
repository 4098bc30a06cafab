/*
 * Builds the configuration group for switching signal channel 1 and associates it with both the
 * monitoring and the parametrization SSC1 docs. On initialization it adds five sections in a fixed
 * order: switch points, hysteresis, switching logic, output mode, and alarm behavior on wire
 * break. Each section is bound to a help-tip key under the PLPxx.SSC1 prefix. Every control is
 * created from a parameter that the device model returns for its interface type. No control here
 * gets a visibility condition, so all fields are added unconditionally.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.SetPoints;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Plugins.Sensors.PLPxx.Docs.Monitoring.SubDocs;
using Ralrarex.Plugins.Sensors.PLPxx.Docs.Parametrization.SubDocs;
using Ralrarex.Plugins.Sensors.PLPxx.Parameters;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.Hysteresis;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.Misc;

namespace Ralrarex.Plugins.Sensors.PLPxx.Groups.LeftPane.Parametrization
{
    public class Ssc1ConfigurationGroupViewModel : PLPxxGroupViewModelBase
{
        /// <summary>
        /// Injected allocator, used only in InitializeDeviceGroupComponents to attach help-tip keys
        /// to sections.
        /// </summary>
        private readonly IHelpTipServiceAllocator _helpTipServiceAllocator;

        public Ssc1ConfigurationGroupViewModel(IDeviceModelManager deviceModelManager, IHelpTipServiceAllocator helpTipServiceAllocator)
            : base(deviceModelManager)
        {
            _helpTipServiceAllocator = helpTipServiceAllocator;
        }

        public override string DisplayName => GroupTitles.SwitchingSignalChannel1;

        /// <summary>
        /// Set to 6, against 0 for the simulation settings group.
        /// </summary>
        public override int SortingIndex => 6;

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            // Unlike the simulation group, this matches two concrete doc types, one from each tab;
            // the item argument is not used.
            return doc is Ssc1MonitoringDocViewModel || doc is Ssc1ParametrizationDocViewModel;
        }

        protected override void InitializeDeviceGroupComponents()
        {
            var switchPointsSection = AddComponent(new DeviceGroupSectionViewModel("Switch points"));
            _helpTipServiceAllocator.Assign(switchPointsSection, "PLPxx.SSC1.SwitchPoints");

            // The two set point parameters, 1 then 2, each get a text box in the same section.
            switchPointsSection.AddComponent(
                new DeviceGroupTextAndTextBoxViewModel(
                    DeviceModel.GetParameter<ISsc1SetPoint1FloatParameter>()));

            switchPointsSection.AddComponent(
                new DeviceGroupTextAndTextBoxViewModel(
                    DeviceModel.GetParameter<ISsc1SetPoint2FloatParameter>()));

            var hysteresisSection = AddComponent(new DeviceGroupSectionViewModel("Hysteresis"));
            _helpTipServiceAllocator.Assign(hysteresisSection, "PLPxx.SSC1.Hysteresis");

            hysteresisSection.AddComponent(
                new DeviceGroupTextAndTextBoxViewModel(
                    DeviceModel.GetParameter<ISsc1HysteresisWidthFloatParameter>()));

            var switchLogicSection = AddComponent(new DeviceGroupSectionViewModel("Switching logic"));
            _helpTipServiceAllocator.Assign(switchLogicSection, "PLPxx.SSC1.SwitchingLogic");

            // Switching logic is the only parameter here shown as a radio box; the others use text
            // boxes or combo boxes.
            switchLogicSection.AddComponent(
                new DeviceGroupRadioBoxViewModel(
                    DeviceModel.GetParameter<ISsc1ConfigLogicSwitchParameter>()));

            var outputMode = AddComponent(new DeviceGroupSectionViewModel("Output mode"));
            _helpTipServiceAllocator.Assign(outputMode, "PLPxx.SSC1.OutputMode");

            outputMode.AddComponent(
                new DeviceGroupTextAndComboBoxViewModel(
                    DeviceModel.GetParameter<ISsc1OutputLogicParameter>()));

            var alarmBehavior = AddComponent(new DeviceGroupSectionViewModel("Alarm behavior on wire break"));
            _helpTipServiceAllocator.Assign(alarmBehavior, "PLPxx.SSC1.AlarmBehaviorOnWireBreak");

            // This is the last section added. It and output mode use combo boxes, while the set
            // points and hysteresis width use text boxes.
            alarmBehavior.AddComponent(
                new DeviceGroupTextAndComboBoxViewModel(
                    DeviceModel.GetParameter<ISsc1AlarmModeParameter>()));
        }
    }
}
