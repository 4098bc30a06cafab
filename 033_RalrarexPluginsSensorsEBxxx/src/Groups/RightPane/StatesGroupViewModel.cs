/*
 * States group on the alternative pane, showing four live signal indicators: the three SSC
 * monitors and the alarm. Each indicator binds a signal from the device model and maps its values
 * to colours. The group is visible for the same docs as the condition data group and sorts ahead
 * of it.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;
using Ralrarex.Common.SensorPlugin.TitleTemplates;
using Ralrarex.Plugins.Sensors.EBxxx.Docs.Bases;
using Ralrarex.Plugins.Sensors.EBxxx.Docs.Parametrization.SubDocs;
using Ralrarex.Visuals.SensorPlugin;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.UserControls;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.SscState;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Misc;

namespace Ralrarex.Plugins.Sensors.EBxxx.Groups.RightPane
{
    public class StatesGroupViewModel : DeviceGroupBaseViewModel<EBxxxDeviceModelBase>
    {
        public StatesGroupViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
        {
        }

        public override string DisplayName => GroupTitles.States;
        /// <summary>
        /// Index 1 puts it before the condition data group, which has index 3 on this pane.
        /// </summary>
        public override int SortingIndex => 1;
        public override bool IsOnAlternativePane => true;

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            return doc is EncoderDocViewModelBase ||
                   doc is SscDocViewModelBase ||
                   doc is InputOutputDocViewModelBase ||
                   doc is SaveAndRestoreParametersDocViewModel;
        }

        protected override void InitializeDeviceGroupComponents()
        {
            // AddComponent returns the component it registered, so the states can be attached
            // after it has been added.
            var ssc1 = AddComponent(new DeviceGroupTextAndStateIndicatorViewModel(
                "SSC1/Speed Monitor", DeviceModel.GetSignal<Ssc1StateSignal>()));
            // Each state pairs a signal value with an empty label and a colour: 0 shows the
            // inactive colour and 1 the active colour. Only these two values are mapped here.
            ssc1.States.Add(new StateIndicatorState<int>(0, string.Empty, SignalColors.InActiveColor));
            ssc1.States.Add(new StateIndicatorState<int>(1, string.Empty, SignalColors.ActiveColor));
            
            var ssc2 = AddComponent(new DeviceGroupTextAndStateIndicatorViewModel(
                "SSC2/Direction Monitor", DeviceModel.GetSignal<Ssc2StateSignal>()));
            ssc2.States.Add(new StateIndicatorState<int>(0, string.Empty, SignalColors.InActiveColor));
            ssc2.States.Add(new StateIndicatorState<int>(1, string.Empty, SignalColors.ActiveColor));
            
            var ssc3 = AddComponent(new DeviceGroupTextAndStateIndicatorViewModel(
                "SSC3/Standstill Monitor", DeviceModel.GetSignal<Ssc3StateSignal>()));
            ssc3.States.Add(new StateIndicatorState<int>(0, string.Empty, SignalColors.InActiveColor));
            ssc3.States.Add(new StateIndicatorState<int>(1, string.Empty, SignalColors.ActiveColor));
            
            // The alarm row follows the same pattern as the SSC rows, with its own title and
            // signal.
            var alarm = AddComponent(new DeviceGroupTextAndStateIndicatorViewModel(
                "Alarm", DeviceModel.GetSignal<AlarmStateSignal>()));
            alarm.States.Add(new StateIndicatorState<int>(0, string.Empty, SignalColors.InActiveColor));
            // Unlike the SSC rows, the alarm's value 1 uses the alert colour, so an active alarm
            // is drawn differently from an active monitor.
            alarm.States.Add(new StateIndicatorState<int>(1, string.Empty, SignalColors.AlertColor));
        }
    }
}
