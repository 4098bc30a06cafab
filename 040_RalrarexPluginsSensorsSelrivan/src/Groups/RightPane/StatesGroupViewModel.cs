/*
 * Builds the States group: five indicator rows bound to device signals, one per switching signal
 * channel state (SSC 1 to 4) and one for the alarm bit. Each row gets two states that map an
 * integer signal value to a colour, with empty text. The SSC rows use Off and On, and the alarm
 * row uses False and True. All wiring happens once in InitializeDeviceGroupComponents, with no
 * parameter observation or disposal logic of its own.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.SscState;
namespace Ralrarex.Plugins.Sensors.Selrivan.Groups.RightPane
{
    using Ralrarex.Common.PluginInterfaces;
    using Ralrarex.Common.PluginInterfaces.AddOn;
    using Ralrarex.Common.SensorPlugin;
    using Ralrarex.Common.SensorPlugin.DeviceLayer;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;
    using Ralrarex.Plugins.Sensors.Selrivan.Docs;
    using Ralrarex.Plugins.Sensors.Selrivan.Docs.Bases;
    using Ralrarex.Plugins.Sensors.Selrivan.Docs.Bases.InputOutput;
    using Ralrarex.Plugins.Sensors.Selrivan.Docs.Bases.SwitchingSignalChannels;
    using Ralrarex.Plugins.Sensors.Selrivan.Docs.Parametrization.SubDocs;
    using Ralrarex.Visuals.SensorPlugin;
    using Ralrarex.Visuals.SensorPlugin.Groups;
    using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
    using Ralrarex.Visuals.SensorPlugin.UserControls;
    using GroupTitles = Ralrarex.Common.SensorPlugin.TitleTemplates.GroupTitles;

    public class StatesGroupViewModel
         : DeviceGroupBaseViewModel<SelrivanDeviceModelBase>
    {
        #region Ctors
        public StatesGroupViewModel(IDeviceModelManager deviceModelManager)
             : base(deviceModelManager)
        {
        }
        #endregion

        #region Public properties
        public override string DisplayName =>
            GroupTitles.States;

        /// <summary>
        /// 1 is the lowest index among the groups in this namespace: States 1, SwitchCounts 2,
        /// ConditionData 3, ProcessDataOut 100.
        /// </summary>
        public override int SortingIndex =>
            1;

        public override bool IsOnAlternativePane =>
            true;
        #endregion

        #region Public methods
        /// <summary>
        /// Same nine-type check as the other right-pane groups; item is unused.
        /// </summary>
        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
            => doc is Ssc1DocViewModelBase
            || doc is Ssc2DocViewModelBase
            || doc is Ssc3DocViewModelBase
            || doc is Ssc4DocViewModelBase
            || doc is DataAcquisitionDocViewModelBase
            || doc is InputOutputDocViewModelBase
            || doc is LocalUserInterfaceDocViewModelBase
            || doc is SaveAndRestoreParametersDocViewModel
            || doc is CmDocViewModel;

        protected override void InitializeDeviceGroupComponents()
        {
            // All five signals are fetched up front and each one is handed to its indicator row
            // below.
            var ssc1StateSignal = DeviceModel.GetSignal<Ssc1StateSignal>();
            var ssc2StateSignal = DeviceModel.GetSignal<Ssc2StateSignal>();
            var ssc3StateSignal = DeviceModel.GetSignal<Ssc3StateSignal>();
            var ssc4StateSignal = DeviceModel.GetSignal<Ssc4StateSignal>();
            var alarmStateSignal = DeviceModel.GetSignal<AlarmStateSignal>();

            // AddComponent hands back a DeviceGroupTextAndStateIndicatorViewModel, which is used
            // here to fill in its States after registration.
            DeviceGroupTextAndStateIndicatorViewModel ssc1StateIndicatorVm = AddComponent<DeviceGroupTextAndStateIndicatorViewModel>(
                new DeviceGroupTextAndStateIndicatorViewModel("SSC 1 state", ssc1StateSignal));

            // The enum values are cast to int because the states are StateIndicatorState<int>; Off
            // shows the inactive colour with no text.
            ssc1StateIndicatorVm.States.Add(
                new StateIndicatorState<int>((int)OffOnSignalValue.Off, string.Empty, SignalColors.InActiveColor));

            // On shows the active colour; the SSC 2, 3 and 4 rows below repeat this same Off/On
            // pair with their own signal and label.
            ssc1StateIndicatorVm.States.Add(
                new StateIndicatorState<int>((int)OffOnSignalValue.On, string.Empty, SignalColors.ActiveColor));


            // Same pattern as SSC 1, bound to the SSC 2 state signal.
            DeviceGroupTextAndStateIndicatorViewModel ssc2StateIndicatorVm = AddComponent<DeviceGroupTextAndStateIndicatorViewModel>(
                new DeviceGroupTextAndStateIndicatorViewModel("SSC 2 state", ssc2StateSignal));

            ssc2StateIndicatorVm.States.Add(
                new StateIndicatorState<int>((int)OffOnSignalValue.Off, string.Empty, SignalColors.InActiveColor));

            ssc2StateIndicatorVm.States.Add(
                new StateIndicatorState<int>((int)OffOnSignalValue.On, string.Empty, SignalColors.ActiveColor));


            DeviceGroupTextAndStateIndicatorViewModel ssc3StateIndicatorVm = AddComponent<DeviceGroupTextAndStateIndicatorViewModel>(
                new DeviceGroupTextAndStateIndicatorViewModel("SSC 3 state", ssc3StateSignal));

            ssc3StateIndicatorVm.States.Add(
                new StateIndicatorState<int>((int)OffOnSignalValue.Off, string.Empty, SignalColors.InActiveColor));

            ssc3StateIndicatorVm.States.Add(
                new StateIndicatorState<int>((int)OffOnSignalValue.On, string.Empty, SignalColors.ActiveColor));


            // Last of the four channel rows, bound to the SSC 4 state signal.
            DeviceGroupTextAndStateIndicatorViewModel ssc4StateIndicatorVm = AddComponent<DeviceGroupTextAndStateIndicatorViewModel>(
                new DeviceGroupTextAndStateIndicatorViewModel("SSC 4 state", ssc4StateSignal));

            ssc4StateIndicatorVm.States.Add(
                new StateIndicatorState<int>((int)OffOnSignalValue.Off, string.Empty, SignalColors.InActiveColor));

            ssc4StateIndicatorVm.States.Add(
                new StateIndicatorState<int>((int)OffOnSignalValue.On, string.Empty, SignalColors.ActiveColor));


            // The alarm row uses the False/True values instead of Off/On.
            DeviceGroupTextAndStateIndicatorViewModel alarmStateIndicatorVm = AddComponent<DeviceGroupTextAndStateIndicatorViewModel>(
                new DeviceGroupTextAndStateIndicatorViewModel("Alarm bit", alarmStateSignal));

            alarmStateIndicatorVm.States.Add(
                new StateIndicatorState<int>((int)FalseTrueSignalValue.False, string.Empty, SignalColors.InActiveColor));

            // True uses the alert colour rather than the active colour of the SSC rows, so a
            // raised alarm looks different from a switched-on channel.
            alarmStateIndicatorVm.States.Add(
                new StateIndicatorState<int>((int)FalseTrueSignalValue.True, string.Empty, SignalColors.AlertColor));
        }
        #endregion
    }
}
