/*
 * Shows read-only condition data on the alternative pane for any of seven O200 document types:
 * device state, quality value and device temperature. The temperature row has no fixed unit. Its
 * unit is copied from the temperature unit parameter once at the end of initialization, and again
 * each time that parameter raises a value change through the handler registered with
 * AddToObservedParameters.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.PropertyProviding;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.QualityValue;
using Ralrarex.Common.SensorPlugin.TitleTemplates;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Plugins.Sensors.O200.Docs.Bases;
using Ralrarex.Plugins.Sensors.O200.Docs.Bases.SwitchingSignalChannels;
using Ralrarex.Plugins.Sensors.O200.Docs.Parametrization.SubDocs;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.DetailedDeviceStatus;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Temperature;

namespace Ralrarex.Plugins.Sensors.O200.Groups.RightPane
{
    public class ConditionDataGroupViewModel : DeviceGroupBaseViewModel<O200DeviceModelBase>
    {
        /// <summary>
        /// Kept so the unit can be rewritten later. Null until InitializeDeviceGroupComponents
        /// assigns it.
        /// </summary>
        private DeviceGroupTextAndTextBlockParameterViewModel _temperatureTextBlockVm;
        /// <summary>
        /// Source of the unit shown on the temperature row. It is observed, so its changes reach
        /// TemperatureUnitParameter_ValueChanged.
        /// </summary>
        private ITemperatureUnitParameter _temperatureUnitParameter;

        public ConditionDataGroupViewModel( IDeviceModelManager deviceModelManager ) : base( deviceModelManager )
        {
        }

        public override string DisplayName => GroupTitles.ConditionData;

        /// <summary>
        /// Among the right-pane groups, this orders after states (1) and switch counts (2). Process
        /// data out (100) stays last.
        /// </summary>
        public override int SortingIndex => 3;

        public override bool IsOnAlternativePane => true;

        public override bool IsGroupAssociatedWith( IItemModelContainer item, IDocViewModel doc )
        {
            // The same seven document types are listed by the states, switch counts and process
            // data out groups, so those groups appear together.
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
            // Observation is registered before the temperature row exists.
            // UpdateUnitOnTemperatureTextBlockVm must not run until _temperatureTextBlockVm is
            // assigned below, because it dereferences that field.
            _temperatureUnitParameter = AddToObservedParameters( DeviceModel.GetParameter<ITemperatureUnitParameter>(), TemperatureUnitParameter_ValueChanged );
            var deviceStateParameter = DeviceModel.GetParameter<IDeviceStateParameter>();
            AddComponent( new DeviceGroupTextAndTextBlockParameterViewModel( deviceStateParameter, true ) );
            AddComponent( new DeviceGroupTextAndTextBlockParameterViewModel( DeviceModel.GetParameter<IQualityValueParameter>(), true ) );
            // AddComponent returns the component it added, which keeps a reference for later unit
            // updates.
            _temperatureTextBlockVm = AddComponent( new DeviceGroupTextAndTextBlockParameterViewModel( DeviceModel.GetParameter<IDeviceTemperatureParameter>(), true ) );

            // Sets the initial unit. Without this the row would have no unit until the unit
            // parameter first changes.
            UpdateUnitOnTemperatureTextBlockVm();
        }

        private void UpdateUnitOnTemperatureTextBlockVm()
        {
            // The unit comes from the unit parameter, not the temperature parameter, so the row
            // follows the device's configured unit.
            _temperatureTextBlockVm.Unit = _temperatureUnitParameter.Unit;
        }

        private void TemperatureUnitParameter_ValueChanged( object sender, ValueChangedEventArgs<object> e )
        {
            UpdateUnitOnTemperatureTextBlockVm();
        }
    }
}
