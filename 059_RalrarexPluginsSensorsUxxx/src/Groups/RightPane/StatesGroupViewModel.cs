/*
 * Shows a colored state indicator for each integer state signal: the switch states of Ssc1, Ssc2
 * and Ssc4, an optional quality bit and the alarm bit. Each indicator gets a list of
 * value-to-color states with empty labels, so a signal value of 0 or 1 selects a color. The four
 * unconditional signals are fetched up front, while the quality bit is first checked with
 * IsSignalAttached. Components are added in display order: Ssc1, Ssc2, Ssc4, quality bit, then
 * alarm bit.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;
using Ralrarex.Plugins.Sensors.Uxxx.Docs.Bases;
using Ralrarex.Plugins.Sensors.Uxxx.Docs.Bases.InputOutput;
using Ralrarex.Plugins.Sensors.Uxxx.Docs.Bases.SwitchingSignalChannels;
using Ralrarex.Plugins.Sensors.Uxxx.Docs.Parametrization.SubDocs;
using Ralrarex.Visuals.SensorPlugin;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.UserControls;

namespace Ralrarex.Plugins.Sensors.Uxxx.Groups.RightPane
{
    public class StatesGroupViewModel : DeviceGroupBaseViewModel<UxxxDeviceModelBase>
    {
        public StatesGroupViewModel(IDeviceModelManager deviceModelManager)
            : base(deviceModelManager)
        {
        }

        public override string DisplayName => Common.SensorPlugin.TitleTemplates.GroupTitles.States;

        /// <summary>
        /// Lowest sorting index among these right-pane groups: states 1, switch counts 2, condition
        /// data 3, process data out 100.
        /// </summary>
        public override int SortingIndex => 1;

        public override bool IsOnAlternativePane => true;

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            return doc is Ssc1DocViewModelBase ||
                doc is Ssc2DocViewModelBase ||
                doc is Ssc4DocViewModelBase ||
                doc is DataAcquisitionDocViewModelBase ||
                doc is InputOutputDocViewModelBase ||
                doc is LocalUserInterfaceDocViewModelBase ||
                doc is SaveAndRestoreParametersDocViewModel ||
                doc is Docs.CmDocViewModel;
        }

        protected override void InitializeDeviceGroupComponents()
        {
            // These four signals are fetched without an attachment check, unlike the quality bit
            // below. This group therefore relies on every device model it serves providing them.
            var ssc1StateSignal = DeviceModel.GetSignal<Ssc1StateSignal>();
            var ssc2StateSignal = DeviceModel.GetSignal<Ssc2StateSignal>();
            var ssc4StateSignal = DeviceModel.GetSignal<Ssc4StateSignal>();
            var alarmStateSignal = DeviceModel.GetSignal<AlarmStateSignal>();

            // SSC 1 state
            var ssc1StateViewModel = AddComponent(new DeviceGroupTextAndStateIndicatorViewModel("SSC 1 state", ssc1StateSignal));
            // Value 0 maps to the inactive color and 1 to the active color. A signal value outside
            // these two entries has no listed state here.
            ssc1StateViewModel.States.Add(new StateIndicatorState<int>(0, string.Empty, SignalColors.InActiveColor));
            ssc1StateViewModel.States.Add(new StateIndicatorState<int>(1, string.Empty, SignalColors.ActiveColor));

            // SSC 2 state
            var ssc2StateViewModel = AddComponent(new DeviceGroupTextAndStateIndicatorViewModel("SSC 2 state", ssc2StateSignal));
            ssc2StateViewModel.States.Add(new StateIndicatorState<int>(0, string.Empty, SignalColors.InActiveColor));
            ssc2StateViewModel.States.Add(new StateIndicatorState<int>(1, string.Empty, SignalColors.ActiveColor));

            // SSC 4 state
            var ssc4StateViewModel = AddComponent(new DeviceGroupTextAndStateIndicatorViewModel("SSC 4 state", ssc4StateSignal));
            ssc4StateViewModel.States.Add(new StateIndicatorState<int>(0, string.Empty, SignalColors.InActiveColor));
            ssc4StateViewModel.States.Add(new StateIndicatorState<int>(1, string.Empty, SignalColors.ActiveColor));

            // Quality bit state
            if (DeviceModel.IsSignalAttached<QualityBitStateSignal>())
            {
                var qualityBitStateSignal = DeviceModel.GetSignal<QualityBitStateSignal>();
                var qualityBitStateViewModel = AddComponent(new DeviceGroupTextAndStateIndicatorViewModel("Quality bit", qualityBitStateSignal));
                // The meaning is inverted compared with the switch states: 0 shows the OK color
                // and 1 the alert color, so a set quality bit is flagged.
                qualityBitStateViewModel.States.Add(new StateIndicatorState<int>(0, string.Empty, SignalColors.OkColor));
                qualityBitStateViewModel.States.Add(new StateIndicatorState<int>(1, string.Empty, SignalColors.AlertColor));
            }

            // Alarm bit
            var alarmStateViewModel = AddComponent(new DeviceGroupTextAndStateIndicatorViewModel("Alarm bit", alarmStateSignal));
            // For 1 the alarm uses the alert color rather than the active color, so a raised alarm
            // stands apart from an active switch state.
            alarmStateViewModel.States.Add(new StateIndicatorState<int>(0, string.Empty, SignalColors.InActiveColor));
            alarmStateViewModel.States.Add(new StateIndicatorState<int>(1, string.Empty, SignalColors.AlertColor));
        }
    }
}
