/*
 * Shows whether the sensor's configuration is valid, as one text-and-state indicator bound to the
 * configuration-valid state signal of a PTxxDeviceModelBase. The indicator is built in
 * InitializeDeviceGroupComponents from the DeviceModel that the base class holds. The group sorts
 * at index 2, reports itself on the alternative pane and is associated with monitoring and
 * parametrization documents.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Output;
using Ralrarex.Visuals.SensorPlugin;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.UserControls;


namespace Ralrarex.Plugins.Sensors.PTxx.Groups.LeftPane
{
    public class ConditionDataGroupViewModel : DeviceGroupBaseViewModel<PTxxDeviceModelBase>
    {
        public ConditionDataGroupViewModel(
            IDeviceModelManager deviceModelManager) : base(
            deviceModelManager)
        {
        }

        public override string DisplayName => GroupTitles.ConditionData;
        public override int SortingIndex => 2;
        public override bool IsOnAlternativePane => true;

        /// <summary>
        /// The item argument is ignored, so association depends on the document type alone; any
        /// other document view model gets false.
        /// </summary>
        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            return doc is Docs.MonitoringDocViewModel || doc is Docs.ParametrizationDocViewModel;
        }

        protected override void InitializeDeviceGroupComponents()
        {
            var validConfigurationStatus = AddComponent(new DeviceGroupTextAndStateIndicatorViewModel($"Configuration valid", DeviceModel.GetSignal<IConfigurationValidStateSignal>()));
            // Value 0 maps to the alert color and value 1 to the active color, each with an empty
            // label; no state is added for any other value.
            validConfigurationStatus.States.Add(new StateIndicatorState<int>(0, string.Empty, SignalColors.AlertColor));
            validConfigurationStatus.States.Add(new StateIndicatorState<int>(1, string.Empty, SignalColors.ActiveColor));
        }
    }
}
