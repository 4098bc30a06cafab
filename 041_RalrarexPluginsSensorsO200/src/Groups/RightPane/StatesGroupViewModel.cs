/*
 * Shows four state indicators on the alternative pane, one for each bit-like signal of the O200
 * device model: SSC 1, SSC 4, quality bit and alarm bit. Each indicator gets a table that maps the
 * signal values 0 and 1 to a colour, with an empty label in every entry. The tables differ in
 * meaning. The SSC indicators go from the inactive to the active colour. The alarm bit goes from
 * inactive to alert. The quality bit shows the OK colour at 0 and the alert colour at 1, so a set
 * quality bit reads as a warning.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals;
using Ralrarex.Common.SensorPlugin.TitleTemplates;
using Ralrarex.Visuals.SensorPlugin;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.UserControls;
using Ralrarex.Plugins.Sensors.O200.Docs.Bases;
using Ralrarex.Plugins.Sensors.O200.Docs.Bases.SwitchingSignalChannels;
using Ralrarex.Plugins.Sensors.O200.Docs.Parametrization.SubDocs;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Quality;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.SscState;

namespace Ralrarex.Plugins.Sensors.O200.Groups.RightPane
{
    public class StatesGroupViewModel : DeviceGroupBaseViewModel<O200DeviceModelBase>
    {
        public StatesGroupViewModel( IDeviceModelManager deviceModelManager ) : base( deviceModelManager )
        {
        }

        public override string DisplayName => GroupTitles.States;

        public override int SortingIndex => 1;

        public override bool IsOnAlternativePane => true;

        public override bool IsGroupAssociatedWith( IItemModelContainer item, IDocViewModel doc )
        {
            return doc is Ssc1DocViewModelBase ||
                doc is Ssc4DocViewModelBase ||
                doc is QualityDocViewModelBase ||
                doc is DataAcquisitionDocViewModelBase ||
                doc is InputOutputDocViewModelBase ||
                doc is LocalUserInterfaceDocViewModelBase ||
                doc is SaveAndRestoreParametersDocViewModel;
        }

        protected override void InitializeDeviceGroupComponents()
        {
            // AddComponent returns the indicator it added, so its States list can be filled right
            // after it is registered.
            var ssc1State = AddComponent( new DeviceGroupTextAndStateIndicatorViewModel( "SSC 1 state", DeviceModel.GetSignal<Ssc1StateSignal>() ) );
            // Each entry pairs an integer signal value with a label and a colour. The label is
            // empty here, so the two states differ only in colour.
            ssc1State.States.Add( new StateIndicatorState<int>( 0, string.Empty, SignalColors.InActiveColor ) );
            ssc1State.States.Add( new StateIndicatorState<int>( 1, string.Empty, SignalColors.ActiveColor ) );

            var ssc4State = AddComponent( new DeviceGroupTextAndStateIndicatorViewModel( "SSC 4 state", DeviceModel.GetSignal<Ssc4StateSignal>() ) );
            ssc4State.States.Add( new StateIndicatorState<int>( 0, string.Empty, SignalColors.InActiveColor ) );
            ssc4State.States.Add( new StateIndicatorState<int>( 1, string.Empty, SignalColors.ActiveColor ) );

            var qualityBitState = AddComponent( new DeviceGroupTextAndStateIndicatorViewModel( "Quality bit", DeviceModel.GetSignal<QualityBitStateSignal>() ) );
            // The quality bit follows a different pattern: 0 maps to OkColor rather than
            // InActiveColor, and 1 maps to AlertColor.
            qualityBitState.States.Add( new StateIndicatorState<int>( 0, string.Empty, SignalColors.OkColor ) );
            qualityBitState.States.Add( new StateIndicatorState<int>( 1, string.Empty, SignalColors.AlertColor ) );

            var alarmBitState = AddComponent( new DeviceGroupTextAndStateIndicatorViewModel( "Alarm bit", DeviceModel.GetSignal<AlarmStateSignal>() ) );
            // A cleared alarm bit is shown as inactive rather than OK. A set one uses the same
            // alert colour as a set quality bit.
            alarmBitState.States.Add( new StateIndicatorState<int>( 0, string.Empty, SignalColors.InActiveColor ) );
            alarmBitState.States.Add( new StateIndicatorState<int>( 1, string.Empty, SignalColors.AlertColor ) );
        }
    }
}
