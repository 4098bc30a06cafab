/*
 * Shows the SSC 1 and SSC 4 switch counters on the alternative pane, but only for channels whose
 * switch mode is not off. Both switch mode parameters are observed. At initialization, and on
 * every change to either one, the component list is rebuilt from scratch. The list is cleared,
 * then gets one read-only counter row for each active channel, or a single message row when
 * neither channel is active. For example, SSC 1 mode 0 with SSC 4 mode 2 gives only the SSC 4
 * counter row.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.TitleTemplates;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Plugins.Sensors.O200.Docs.Bases;
using Ralrarex.Plugins.Sensors.O200.Docs.Bases.SwitchingSignalChannels;
using Ralrarex.Plugins.Sensors.O200.Docs.Parametrization.SubDocs;
using Caliburn.Micro;
using System.Linq;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc1.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.SSC.Ssc4.Misc;

namespace Ralrarex.Plugins.Sensors.O200.Groups.RightPane
{
    public class SwitchCountsGroupViewModel : DeviceGroupBaseViewModel<O200DeviceModelBase>
    {
        /// <summary>
        /// The switch mode value that means off. Any other value makes that channel's counter show.
        /// </summary>
        private const int OffState = 0;
        private ISsc1SwitchModeParameter _ssc1SwitchModeParameter;
        private ISsc4SwitchModeParameter _ssc4SwitchModeParameter;

        public SwitchCountsGroupViewModel( IDeviceModelManager deviceModelManager ) : base( deviceModelManager )
        {
        }

        /// <summary>
        /// The null check covers the time before InitializeDeviceGroupComponents assigns the field,
        /// so the property reads false instead of throwing.
        /// </summary>
        private bool Ssc1CountIsActive => _ssc1SwitchModeParameter != null && _ssc1SwitchModeParameter.Value != OffState;
        private bool Ssc4CountIsActive => _ssc4SwitchModeParameter != null && _ssc4SwitchModeParameter.Value != OffState;

        public override string DisplayName => GroupTitles.SwitchCounts;

        public override int SortingIndex => 2;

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
            // Both parameters must be assigned before the first UpdateSscCountVms, since the
            // active checks read these fields.
            _ssc1SwitchModeParameter = AddToObservedParameters( DeviceModel.GetParameter<ISsc1SwitchModeParameter>(), Ssc1SwitchModeParameter_ValueChanged );
            _ssc4SwitchModeParameter = AddToObservedParameters( DeviceModel.GetParameter<ISsc4SwitchModeParameter>(), Ssc4SwitchModeParameter_ValueChanged );
            UpdateSscCountVms();
        }

        /// <summary>
        /// Both handlers rebuild the whole list rather than toggling one row, so the row order
        /// stays SSC 1 before SSC 4.
        /// </summary>
        private void Ssc4SwitchModeParameter_ValueChanged( object sender, ValueChangedEventArgs<object> e )
        {
            UpdateSscCountVms();
        }

        private void Ssc1SwitchModeParameter_ValueChanged( object sender, ValueChangedEventArgs<object> e )
        {
            UpdateSscCountVms();
        }

        private void UpdateSscCountVms()
        {
            // Clearing goes through the UI thread, and so do the adds below, through AddComponent.
            Execute.OnUIThread( () => DeviceGroupComponents.Clear() );
            if ( Ssc1CountIsActive )
            {
                AddComponent( new DeviceGroupTextAndTextBlockParameterViewModel( DeviceModel.GetParameter<Ssc1SwitchCountParameter>(), true ) );
            }

            if ( Ssc4CountIsActive )
            {
                AddComponent( new DeviceGroupTextAndTextBlockParameterViewModel( DeviceModel.GetParameter<Ssc4SwitchCountParameter>(), true ) );
            }

            // Runs after the clear and any counter adds. If neither channel is active, nothing was
            // added, so the list is empty and the message row takes its place.
            if ( !DeviceGroupComponents.Any() )
            {
                AddComponent( new DeviceGroupTextAndTextBlockParameterViewModel( "All SSC switch counters are disabled." ) );
            }
        }
    }
}
