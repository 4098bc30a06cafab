/*
 * Builds the right-pane group at sorting index 1, showing five state indicators. These cover
 * switching-signal channels 1, 2 and 4, the quality bit and the alarm bit. Each indicator is bound
 * to a signal from the device model and gets two States entries mapping signal values 0 and 1 to
 * colors with empty labels, so only color tells them apart. The channel rows use inactive and
 * active colors, the alarm row uses inactive and alert, and the quality row uses OK for 0 and
 * alert for 1.
 */
using GroupTitles = Ralrarex.Common.SensorPlugin.TitleTemplates.GroupTitles;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;
using Ralrarex.Plugins.Sensors.OTxxx.Docs;
using Ralrarex.Plugins.Sensors.OTxxx.Docs.Bases;
using Ralrarex.Plugins.Sensors.OTxxx.Docs.Bases.InputOutput;
using Ralrarex.Plugins.Sensors.OTxxx.Docs.Bases.SwitchingSignalChannels;
using Ralrarex.Plugins.Sensors.OTxxx.Docs.Parametrization.SubDocs;
using Ralrarex.Visuals.SensorPlugin;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.UserControls;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Quality;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.SscState;

namespace Ralrarex.Plugins.Sensors.OTxxx.Groups.RightPane
{
    public class StatesGroupViewModel : DeviceGroupBaseViewModel<OTxxxDeviceModelBase>
    {
        public StatesGroupViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
        {
        }

        public override string DisplayName => GroupTitles.States;

        /// <summary>
        /// Lowest index among these groups, ahead of ConditionData at 3 and ProcessDataOut at 100.
        /// </summary>
        public override int SortingIndex => 1;

        public override bool IsOnAlternativePane => true;

        /// <summary>
        /// Decided by document type alone, with item unused; same list as the other two right-pane
        /// groups.
        /// </summary>
        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            return doc is SscDocViewModelBase
                   || doc is QualityDocViewModelBase
                   || doc is DataAcquisitionDocViewModelBase
                   || doc is InputOutputDocViewModelBase
                   || doc is LocalUserInterfaceDocViewModelBase
                   || doc is SaveAndRestoreParametersDocViewModel
                   || doc is CmDocViewModel;
        }

        protected override void InitializeDeviceGroupComponents()
        {
            // AddComponent returns the indicator, so its States list can be filled after it has
            // been added.
            var ssc1StateIndicator = AddComponent(
                new DeviceGroupTextAndStateIndicatorViewModel("SSC 1 state",
                    DeviceModel.GetSignal<Ssc1StateSignal>()));
            // Each entry pairs an integer signal value with a label and a color; value 0 is the
            // cleared state.
            ssc1StateIndicator.States.Add(new StateIndicatorState<int>(0,
                string.Empty,
                SignalColors.InActiveColor));
            ssc1StateIndicator.States.Add(
                new StateIndicatorState<int>(1, string.Empty, SignalColors.ActiveColor));

            var ssc2StateIndicator = AddComponent(
                new DeviceGroupTextAndStateIndicatorViewModel("SSC 2 state",
                    DeviceModel.GetSignal<Ssc2StateSignal>()));
            ssc2StateIndicator.States.Add(new StateIndicatorState<int>(0,
                string.Empty,
                SignalColors.InActiveColor));
            ssc2StateIndicator.States.Add(
                new StateIndicatorState<int>(1, string.Empty, SignalColors.ActiveColor));

            // Only channels 1, 2 and 4 get indicators in this group.
            var ssc4StateIndicator = AddComponent(
                new DeviceGroupTextAndStateIndicatorViewModel("SSC 4 state",
                    DeviceModel.GetSignal<Ssc4StateSignal>()));
            ssc4StateIndicator.States.Add(new StateIndicatorState<int>(0,
                string.Empty,
                SignalColors.InActiveColor));
            ssc4StateIndicator.States.Add(
                new StateIndicatorState<int>(1, string.Empty, SignalColors.ActiveColor));

            var qualityBitStateIndicator = AddComponent(
                new DeviceGroupTextAndStateIndicatorViewModel("Quality bit",
                    DeviceModel.GetSignal<QualityBitStateSignal>()));
            // Reverses the usual pattern: a cleared quality bit shows the OK color, and a set bit
            // shows alert.
            qualityBitStateIndicator.States.Add(new StateIndicatorState<int>(0,
                string.Empty,
                SignalColors.OkColor));
            qualityBitStateIndicator.States.Add(
                new StateIndicatorState<int>(1, string.Empty, SignalColors.AlertColor));

            var alarmBitStateIndicator = AddComponent(
                new DeviceGroupTextAndStateIndicatorViewModel("Alarm bit",
                    DeviceModel.GetSignal<AlarmStateSignal>()));
            // Uses the inactive color for 0, like the channel rows, but alert rather than active
            // for 1.
            alarmBitStateIndicator.States.Add(new StateIndicatorState<int>(0,
                string.Empty,
                SignalColors.InActiveColor));
            alarmBitStateIndicator.States.Add(
                new StateIndicatorState<int>(1, string.Empty, SignalColors.AlertColor));
        }
    }
}
