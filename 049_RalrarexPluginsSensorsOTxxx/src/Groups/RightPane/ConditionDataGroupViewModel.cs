/*
 * Builds a right-pane group of read-only rows for device state, quality value, boot cycles, device
 * temperature and supply voltage. The group is shown on the alternative pane at sorting index 3,
 * next to seven document view model types. InitializeDeviceGroupComponents first subscribes to the
 * temperature unit parameter, then adds the rows while keeping the temperature row, and then
 * copies the current unit onto it. Each later ValueChanged repeats that copy, and Dispose
 * unsubscribes before the base cleanup.
 */
using GroupTitles = Ralrarex.Common.SensorPlugin.TitleTemplates.GroupTitles;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.PropertyProviding;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.QualityValue;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.OTxxx.Docs;
using Ralrarex.Plugins.Sensors.OTxxx.Docs.Bases;
using Ralrarex.Plugins.Sensors.OTxxx.Docs.Bases.InputOutput;
using Ralrarex.Plugins.Sensors.OTxxx.Docs.Bases.SwitchingSignalChannels;
using Ralrarex.Plugins.Sensors.OTxxx.Docs.Parametrization.SubDocs;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.DetailedDeviceStatus;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Temperature;
using DeviceTemperatureParameter = Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Temperature.DeviceTemperatureParameter;

namespace Ralrarex.Plugins.Sensors.OTxxx.Groups.RightPane
{
    public class ConditionDataGroupViewModel : DeviceGroupBaseViewModel<OTxxxDeviceModelBase>
    {
        /// <summary>
        /// Only row whose Unit follows the temperature unit parameter; null until
        /// InitializeDeviceGroupComponents assigns it, which SetUnitTextOnUiControl tolerates.
        /// </summary>
        private DeviceGroupTextAndTextBlockParameterViewModel _temperatureTextBlockVm;
        /// <summary>
        /// Read on every unit update, so UpdateUnitOnUiControls needs
        /// InitializeDeviceGroupComponents to have run; also needed in Dispose to detach the
        /// handler.
        /// </summary>
        private ITemperatureUnitParameter _temperatureUnitParameter;

        public ConditionDataGroupViewModel(IDeviceModelManager deviceModelManager) : base(deviceModelManager)
        {
        }

        public override string DisplayName => GroupTitles.ConditionData;

        public override int SortingIndex => 3;

        public override bool IsOnAlternativePane => true;

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            // Decided by document type alone; item is not used. ProcessDataOut and States groups
            // use the identical list.
            return doc is SscDocViewModelBase
                   || doc is QualityDocViewModelBase
                   || doc is DataAcquisitionDocViewModelBase
                   || doc is InputOutputDocViewModelBase
                   || doc is LocalUserInterfaceDocViewModelBase
                   || doc is SaveAndRestoreParametersDocViewModel
                   || doc is CmDocViewModel;
        }

        public override void Dispose()
        {
            // Null if Dispose runs before initialization; removing the handler stops the
            // parameter's event from holding a delegate to this view model and calling it after
            // disposal.
            if (_temperatureUnitParameter != null)
            {
                _temperatureUnitParameter.ValueChanged -= TemperatureUnitParameter_ValueChanged;
            }
            base.Dispose();
        }

        protected override void InitializeDeviceGroupComponents()
        {
            // Subscribes before the rows exist; an early callback is harmless because
            // SetUnitTextOnUiControl skips a null target.
            _temperatureUnitParameter = AddToObservedParameters<TemperatureUnitParameter>(
                DeviceModel.GetParameter<TemperatureUnitParameter>(),
                TemperatureUnitParameter_ValueChanged);

            AddComponent(
                new DeviceGroupTextAndTextBlockParameterViewModel(DeviceModel.GetParameter<IDeviceStateParameter>(),
                    true));

            AddComponent(
                new DeviceGroupTextAndTextBlockParameterViewModel(DeviceModel.GetParameter<IQualityValueParameter>(),
                    true));

            AddComponent(
                new DeviceGroupTextAndTextBlockParameterViewModel(DeviceModel.GetParameter<BootCyclesLifeTimeParameter>(), true));

            // AddComponent returns the added view model, kept here so its unit can be changed
            // later.
            _temperatureTextBlockVm = AddComponent(
                new DeviceGroupTextAndTextBlockParameterViewModel(DeviceModel.GetParameter<DeviceTemperatureParameter>(), true));

            AddComponent(
                new DeviceGroupTextAndTextBlockParameterViewModel(
                    DeviceModel.GetParameter<ActualPowerSupplyVoltageParameter>(), true));

            // Pushes the current unit once so the temperature row matches before any change event
            // arrives.
            UpdateUnitOnUiControls();
        }

        /// <summary>
        /// Event arguments are ignored; the unit is reread from the parameter instead.
        /// </summary>
        private void TemperatureUnitParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            UpdateUnitOnUiControls();
        }

        private void UpdateUnitOnUiControls()
        {
            SetUnitOnUiControls(_temperatureUnitParameter.Unit);
        }

        /// <summary>
        /// Only the temperature row receives the unit; the other rows keep their own.
        /// </summary>
        private void SetUnitOnUiControls(Unit unit)
        {
            SetUnitTextOnUiControl(_temperatureTextBlockVm, unit);
        }

        private void SetUnitTextOnUiControl(DeviceGroupTextAndTextBlockParameterViewModel target, Unit unit)
        {
            // Guards against a call before the temperature row has been created.
            if (target != null)
            {
                target.Unit = unit;
            }
        }
    }
}
