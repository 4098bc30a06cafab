/*
 * Builds the right-pane group of on/off state indicators for switching signal channel 1, channel 2
 * when the device model supports it, and the alarm bit. It appears for the same four document
 * types as ConditionDataGroupViewModel. Each indicator is added first and then given a state table
 * that maps signal values to colours.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;
using Ralrarex.Plugins.Sensors.PP20x.Docs.Bases;
using Ralrarex.Plugins.Sensors.PP20x.Docs.Bases.SwitchingSignalChannels;
using Ralrarex.Plugins.Sensors.PP20x.Docs.Parametrization.SubDocs;
using Ralrarex.Visuals.SensorPlugin;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.UserControls;
using JetBrains.Annotations;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.SscState;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Misc;

namespace Ralrarex.Plugins.Sensors.PP20x.Groups.RightPane
{
    [UsedImplicitly]
    public class StatesGroupViewModel : DeviceGroupBaseViewModel<PP20xDeviceModelBase>
    {
        #region  Construction and Destruction 

        public StatesGroupViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
        {
        }

        #endregion

        #region  public members 

        public override string DisplayName
        {
            get
            {
                return GroupTitles.States;
            }
        }

        public override int SortingIndex
        {
            get
            {
                // ConditionDataGroupViewModel, on the same pane, returns 2 here.
                return 1;
            }
        }

        public override bool IsOnAlternativePane
        {
            get
            {
                return true;
            }
        }

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            // Matching is by type only, so subclasses of these bases qualify too. Null and any
            // other document give false.
            if (doc is ProcessValueChartDocViewModelBase
                || doc is Ssc1DocViewModelBase
                || doc is Ssc2DocViewModelBase
                || doc is SaveAndRestoreParametersDocViewModel
            )
            {
                return true;
            }

            return false;
        }

        protected override void InitializeDeviceGroupComponents()
        {
            // AddComponent returns the component it added, so its States list can be filled
            // afterwards. Only the values 0 and 1 get entries, and both use an empty label, so the
            // indicator shows colour only.
            var ssc1StateSignal = DeviceModel.GetSignal<ISsc1StateSignal>();
            var ssc1StateEx = AddComponent(new DeviceGroupTextAndStateIndicatorViewModel("SSC 1 state", ssc1StateSignal));
            ssc1StateEx.States.Add(new StateIndicatorState<int>(0, string.Empty, SignalColors.InActiveColor));
            ssc1StateEx.States.Add(new StateIndicatorState<int>(1, string.Empty, SignalColors.ActiveColor));

            // Among the shown models, only PP20xDeviceModel50013 attaches Ssc2StateSignal in its
            // DefineSignals. The check therefore keeps the SSC 2 row away from the 50011 model,
            // which defines no such signal.
            if (DeviceModel is PP20xIolDeviceModel50013)
            {
                var switchStatusBitSignal = DeviceModel.GetSignal<ISsc2StateSignal>();
                var ssc2StateEx = AddComponent(new DeviceGroupTextAndStateIndicatorViewModel("SSC 2 state",
                    switchStatusBitSignal));
                ssc2StateEx.States.Add(new StateIndicatorState<int>(0, string.Empty, SignalColors.InActiveColor));
                ssc2StateEx.States.Add(new StateIndicatorState<int>(1, string.Empty, SignalColors.ActiveColor));
            }

            var alarmStateSignal = DeviceModel.GetSignal<IAlarmStateSignal>();
            var alarmBitState =
                AddComponent(new DeviceGroupTextAndStateIndicatorViewModel("Alarm bit", alarmStateSignal));
            alarmBitState.States.Add(new StateIndicatorState<int>(0, string.Empty, SignalColors.InActiveColor));
            // For the alarm, value 1 uses the alert colour instead of the active colour used for
            // the SSC rows. Value 0 uses the same inactive colour as those rows.
            alarmBitState.States.Add(new StateIndicatorState<int>(1, string.Empty, SignalColors.AlertColor));
        }

        #endregion
    }
}
