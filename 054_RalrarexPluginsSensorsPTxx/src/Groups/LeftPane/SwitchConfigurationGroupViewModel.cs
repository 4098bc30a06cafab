/*
 * Builds the switch configuration group, shown in the parametrization and monitoring documents for
 * sensors whose device model has an ISsc1SetPoint1FloatParameter. The output logic combo box comes
 * first, because its selected state controls whether the two set point fields and the hysteresis
 * width field are visible. The switch damping field and the analog output alarm mode combo box
 * follow, shown regardless of the logic. Last comes a "Switching logic" section holding a radio
 * box. Every parameter is fetched from the group's device model when the components are built.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Analog.Alarm;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Base.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.Hysteresis;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.SetPoints;
using Ralrarex.Plugins.Sensors.PTxx.Docs;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.VisibilityConditions;

namespace Ralrarex.Plugins.Sensors.PTxx.Groups.LeftPane
{
    public class SwitchConfigurationGroupViewModel : DeviceGroupBaseViewModel<PTxxDeviceModelBase>
    {
        public SwitchConfigurationGroupViewModel(IDeviceModelManager deviceModelManager, ICoreServices coreServices, IHelpTipServiceAllocator helpTipServiceAllocator)
            : base(deviceModelManager)
        {
        }

        public override string DisplayName => Visuals.SensorPlugin.Groups.GroupTitles.Switch;
        public override int SortingIndex => 2;

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            // Both the document type and the device's parameters must match.
            return IsAssociatedDoc(doc) && IsSensorWithSsc1(item);
        }

        protected override void InitializeDeviceGroupComponents()
        {
            var logicParameter = DeviceModel.GetParameter<ISsc1OutputLogicParameter>();
            AddComponent(new DeviceGroupTextAndComboBoxViewModel(logicParameter));

            // One condition object is shared by the three following fields. They are visible while
            // the logic state is Window, Hysteresis or Disabled, and hidden for any other state.
            var windowOrHystRelatedVisibilityCondition = new StateVisibilityCondition(logicParameter, [SscOutputSettingsParameterBase.States.Window, SscOutputSettingsParameterBase.States.Hysteresis, SscOutputSettingsParameterBase.States.Disabled]);
            AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<ISsc1SetPoint1FloatParameter>()))
                .AddVisibilityCondition(windowOrHystRelatedVisibilityCondition);
            AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<ISsc1SetPoint2FloatParameter>()))
                .AddVisibilityCondition(windowOrHystRelatedVisibilityCondition);
            AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<ISsc1HysteresisWidthFloatParameter>()))
                .AddVisibilityCondition(windowOrHystRelatedVisibilityCondition);

            // Switch damping and alarm mode have no visibility condition, so they are shown
            // whatever logic is selected.
            AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<ISwitchDampingParameter>()));
          

            AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<IAnalogOutputAlarmModeParameter>()));

            // AddSection returns the new section, so the radio box is placed inside that section
            // rather than in the group's main component list.
            AddSection(new DeviceGroupSectionViewModel("Switching logic"))
                .AddComponent(new DeviceGroupRadioBoxViewModel(DeviceModel.GetParameter<ISsc1ConfigLogicSwitchParameter>()));
        }

        private bool IsSensorWithSsc1(IItemModelContainer item)
        {
            // Items whose model is not an ISensor are never associated with this group.
            if (item.ItemModel is Common.Devices.ISensor sensor)
            {
                // If the manager returns no device model, the null-conditional call gives null and
                // the fallback turns it into false. A sensor counts as having Ssc1 only when its
                // model has the first set point parameter.
                return DeviceModelManager.GetDeviceModelFor(sensor)?.HasParameter<ISsc1SetPoint1FloatParameter>() ?? false;
            }

            return false;
        }

        private static bool IsAssociatedDoc(IDocViewModel doc)
        {
            return doc is ParametrizationDocViewModel || doc is MonitoringDocViewModel;
        }
    }
}
