/*
 * Builds the condition-data group for Selrivan devices: four rows bound to device parameters
 * (device state, lifetime boot cycles, device temperature, supply voltage). It also keeps the
 * temperature row's unit in step with the device's temperature unit parameter.
 * InitializeDeviceGroupComponents first observes the unit parameter, then creates the rows, then
 * pushes the current unit. Each later ValueChanged on that parameter goes through the same
 * UpdateUnitOnUiControls path. Dispose detaches that handler before the base cleanup.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Temperature;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.DetailedDeviceStatus;
namespace Ralrarex.Plugins.Sensors.Selrivan.Groups.RightPane
{
    using Ralrarex.Common.PluginInterfaces;
    using Ralrarex.Common.PluginInterfaces.AddOn;
    using Ralrarex.Common.SensorPlugin;
    using Ralrarex.Common.SensorPlugin.DeviceLayer;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.PropertyProviding;
    using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
    using Ralrarex.Common.Utils;
    using Ralrarex.Plugins.Sensors.Selrivan.Docs;
    using Ralrarex.Plugins.Sensors.Selrivan.Docs.Bases;
    using Ralrarex.Plugins.Sensors.Selrivan.Docs.Bases.InputOutput;
    using Ralrarex.Plugins.Sensors.Selrivan.Docs.Bases.SwitchingSignalChannels;
    using Ralrarex.Plugins.Sensors.Selrivan.Docs.Parametrization.SubDocs;
    using Ralrarex.Visuals.SensorPlugin.Groups;
    using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
    using Caliburn.Micro;
    using GroupTitles = Ralrarex.Common.SensorPlugin.TitleTemplates.GroupTitles;

    public class ConditionDataGroupViewModel
         : DeviceGroupBaseViewModel<SelrivanDeviceModelBase>
    {
        #region Private fields
        /// <summary>
        /// Kept so unit changes can reach the temperature row; stays null until
        /// InitializeDeviceGroupComponents creates the row, which SetUnitTextOnUiControl tolerates.
        /// </summary>
        DeviceGroupTextAndTextBlockParameterViewModel _temperatureTextBlockVm;
        /// <summary>
        /// Set from the value AddToObservedParameters returns; Dispose uses it to detach the
        /// handler and UpdateUnitOnUiControls reads its Unit.
        /// </summary>
        ITemperatureUnitParameter _temperatureUnitParameter;
        #endregion

        #region Ctors
        public ConditionDataGroupViewModel(IDeviceModelManager deviceModelManager)
             : base(deviceModelManager)
        {
        }
        #endregion

        #region Public properties
        public override string DisplayName =>
            GroupTitles.ConditionData;

        /// <summary>
        /// Compare 1 for States, 2 for SwitchCounts and 100 for ProcessDataOut among the groups in
        /// this namespace.
        /// </summary>
        public override int SortingIndex =>
                 3;

        public override bool IsOnAlternativePane =>
            true;
        #endregion

        #region Public methods
        /// <summary>
        /// True when doc is one of nine doc view model types or derives from one, since is also
        /// matches subclasses; item is not consulted, and a null doc gives false.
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

        public override void Dispose()
        {
            // The field is null until InitializeDeviceGroupComponents assigns it, so a group
            // disposed before initialization skips the unsubscribe instead of throwing.
            if (_temperatureUnitParameter != null)
            {
                _temperatureUnitParameter.ValueChanged -= TemperatureUnitParameter_ValueChanged;
            }

            // Detaching comes first, then the base class does its own cleanup.
            base.Dispose();
        }

        protected override void InitializeDeviceGroupComponents()
        {
            // Observation starts before the temperature row exists; a change arriving in between
            // finds _temperatureTextBlockVm null and is skipped, and the final
            // UpdateUnitOnUiControls call applies the current unit anyway.
            _temperatureUnitParameter = AddToObservedParameters(DeviceModel.GetParameter<TemperatureUnitParameter>(), TemperatureUnitParameter_ValueChanged);

            AddComponent<DeviceGroupTextAndTextBlockParameterViewModel>(new DeviceGroupTextAndTextBlockParameterViewModel(
                DeviceModel.GetParameter<DeviceStateParameter>(), true));

            AddComponent<DeviceGroupTextAndTextBlockParameterViewModel>(new DeviceGroupTextAndTextBlockParameterViewModel(
                DeviceModel.GetParameter<BootCyclesLifeTimeParameter>(), true));

            // Only this row's view model is kept, because temperature is the one row whose unit
            // follows the unit parameter.
            _temperatureTextBlockVm = AddComponent<DeviceGroupTextAndTextBlockParameterViewModel>(new DeviceGroupTextAndTextBlockParameterViewModel(
                DeviceModel.GetParameter<DeviceTemperatureParameter>(), true));

            AddComponent<DeviceGroupTextAndTextBlockParameterViewModel>(new DeviceGroupTextAndTextBlockParameterViewModel(
                        DeviceModel.GetParameter<ActualPowerSupplyVoltageParameter>(), true));

            // Pushes the unit once at start-up; without this the temperature row would get no unit
            // from this group until the first ValueChanged.
            UpdateUnitOnUiControls();
        }
        #endregion

        #region Helpers
        /// <summary>
        /// Ignores the event arguments and rereads Unit from the stored parameter instead.
        /// </summary>
        private void TemperatureUnitParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            UpdateUnitOnUiControls();
        }

        private void UpdateUnitOnUiControls()
        {
            SetUnitOnUiControls(_temperatureUnitParameter.Unit);
        }

        private void SetUnitOnUiControls(Unit unit)
        {
            // Only the temperature row receives the unit; the other three rows are left as they
            // are.
            SetUnitTextOnUiControl(_temperatureTextBlockVm, unit);
        }

        private void SetUnitTextOnUiControl(DeviceGroupTextAndTextBlockParameterViewModel target, Unit unit)
        {
            // Covers a change notification that arrives before the temperature row has been
            // created.
            if (target != null)
            {
                target.Unit = unit;
            }
        }
        #endregion
    }
}
