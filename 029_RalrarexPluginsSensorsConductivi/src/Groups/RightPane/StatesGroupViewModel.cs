/*
 * Builds the states group for conductivity device documents, placed on the alternative pane.
 * InitializeDeviceGroupComponents adds a state-indicator row for switch output 1, a row for switch
 * output 2 only when that signal is attached, and a row for active alarms. Each row binds a signal
 * to an indicator whose States list pairs a signal value with a color: 0 with the inactive color
 * and 1 with the active color, each with an empty text.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.SscState;
namespace Ralrarex.Plugins.Sensors.Conductivity.Groups.RightPane
{
    using Ralrarex.Visuals.HelpTip.Service;
    using Ralrarex.Visuals.SensorPlugin.Docs;
    using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
    using Ralrarex.Visuals.SensorPlugin.UserControls;
    using Ralrarex.Common.PluginInterfaces;
    using Ralrarex.Common.PluginInterfaces.AddOn;
    using Ralrarex.Common.SensorPlugin.TitleTemplates;
    using Ralrarex.Common.SensorPlugin.DeviceLayer;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;
    using Ralrarex.Visuals.SensorPlugin;

    public class StatesGroupViewModel : ConductivityGroupViewModelBase
    {
        public StatesGroupViewModel(IDeviceModelManager deviceModelManager, IHelpTipServiceAllocator helpTipServiceAllocator) : base(deviceModelManager)
        {
        }

        public override string DisplayName => GroupTitles.States;

        public override bool IsOnAlternativePane => true;

        public override int SortingIndex => 20;

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            return doc is DeviceDocBaseViewModel<ConductivityDeviceModelBase>;
        }

        protected override void InitializeDeviceGroupComponents()
        {
            // Switch 1 is fetched without an attachment check, unlike switch 2 below. Its row
            // label is taken from the signal's own title.
            var ssc1State = this.DeviceModel.GetSignal<ISsc1StateSignal>();

            var ssc1StateIndicatorModel =
                this.AddComponent(new DeviceGroupTextAndStateIndicatorViewModel(ssc1State.Title, ssc1State));
            // Value 0 gets the inactive color and value 1 the active color. The empty string gives
            // neither state a caption, and any other signal value has no matching entry in States.
            ssc1StateIndicatorModel.States.Add(new StateIndicatorState<int>(
                0,
                string.Empty,
                SignalColors.InActiveColor));
            ssc1StateIndicatorModel.States.Add(new StateIndicatorState<int>(
                1,
                string.Empty,
                SignalColors.ActiveColor));

            // A device without a second switch output signal skips this row entirely, so the group
            // ends up with either two or three indicators.
            if (this.DeviceModel.IsSignalAttached<Ssc2StateSignal>())
            {
                var ssc2State = this.DeviceModel.GetSignal<ISsc2StateSignal>();

                var ssc2StateIndicatorModel =
                    this.AddComponent(new DeviceGroupTextAndStateIndicatorViewModel(ssc2State.Title, ssc2State));
                ssc2StateIndicatorModel.States.Add(new StateIndicatorState<int>(
                    0,
                    string.Empty,
                    SignalColors.InActiveColor));
                ssc2StateIndicatorModel.States.Add(new StateIndicatorState<int>(
                    1,
                    string.Empty,
                    SignalColors.ActiveColor));
            }

            var alarmState = this.DeviceModel.GetSignal<IAlarmStateSignal>();

            // Unlike the switch rows, the label here is the fixed text "Alarms active" and not the
            // signal's title. The 0/1 color mapping below matches the switch rows.
            var alarmStateIndicatorModel =
                this.AddComponent(new DeviceGroupTextAndStateIndicatorViewModel("Alarms active", alarmState));
            alarmStateIndicatorModel.States.Add(new StateIndicatorState<int>(
                0,
                string.Empty,
                SignalColors.InActiveColor));
            alarmStateIndicatorModel.States.Add(new StateIndicatorState<int>(
                1,
                string.Empty,
                SignalColors.ActiveColor));
        }
    }
}
