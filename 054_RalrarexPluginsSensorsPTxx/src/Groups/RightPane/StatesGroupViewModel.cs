/*
 * Shows the switching output and the alarm of a PTxx device as two text-and-state indicators, each
 * bound to its own signal on the device model. The constructor hands the group to the help tip
 * allocator with a fixed key. Both indicators are created in InitializeDeviceGroupComponents,
 * using the DeviceModel held by the base class. Like the condition data group, it reports itself
 * on the alternative pane and is associated with monitoring and parametrization documents.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Output;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.UserControls;

namespace Ralrarex.Plugins.Sensors.PTxx.Groups.RightPane
{
    /// <summary>
    /// Defines the <see cref="StatesGroupViewModel" />
    /// </summary>
    public class StatesGroupViewModel : DeviceGroupBaseViewModel<PTxxDeviceModelBase>
    {
        public StatesGroupViewModel(
            IDeviceModelManager deviceModelManager, IHelpTipServiceAllocator helpTipServiceAllocator) : base(
            deviceModelManager)
        {
            // Runs once for each constructed group, so every instance is registered with the
            // allocator under the same key.
            helpTipServiceAllocator.Assign(this, "ULxx.MeasurementStates");
        }

        public override string DisplayName => GroupTitles.States;

        protected override void InitializeDeviceGroupComponents()
        {
            var switchStatus = AddComponent(new DeviceGroupTextAndStateIndicatorViewModel($"Switching output", DeviceModel.GetSignal<IOutput1Signal>()));
            // For the switching output, value 0 maps to the inactive color and value 1 to the
            // active color.
            switchStatus.States.Add(new StateIndicatorState<int>(0, string.Empty, SignalColors.InActiveColor));
            switchStatus.States.Add(new StateIndicatorState<int>(1, string.Empty, SignalColors.ActiveColor));

            var alarmStatus = AddComponent(new DeviceGroupTextAndStateIndicatorViewModel($"Alarm", DeviceModel.GetSignal<IAlarmStateSignal>()));
            // Here value 1 maps to the alert color instead, so a raised alarm gets a different
            // color from an active switching output.
            alarmStatus.States.Add(new StateIndicatorState<int>(0, string.Empty, SignalColors.InActiveColor));
            alarmStatus.States.Add(new StateIndicatorState<int>(1, string.Empty, SignalColors.AlertColor));
        }

        public override bool IsOnAlternativePane => true;
        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            return doc is Docs.MonitoringDocViewModel || doc is Docs.ParametrizationDocViewModel;
        }
    }
}
