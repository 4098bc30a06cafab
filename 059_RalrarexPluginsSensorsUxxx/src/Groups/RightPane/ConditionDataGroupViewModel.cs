/*
 * Builds a read-only condition panel for Uxxx device documents, with one text-and-text-block row
 * each for device state, boot cycles, an optional quality value, device temperature and supply
 * voltage. The temperature unit parameter is observed. Each change to it, plus one call at the end
 * of setup, copies its Unit onto the temperature row, so the shown temperature carries the
 * selected unit.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.PropertyProviding;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.QualityValue;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.Uxxx.Docs.Bases;
using Ralrarex.Plugins.Sensors.Uxxx.Docs.Bases.InputOutput;
using Ralrarex.Plugins.Sensors.Uxxx.Docs.Bases.SwitchingSignalChannels;
using Ralrarex.Plugins.Sensors.Uxxx.Docs.Parametrization.SubDocs;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

namespace Ralrarex.Plugins.Sensors.Uxxx.Groups.RightPane
{
    public class ConditionDataGroupViewModel : DeviceGroupBaseViewModel<UxxxDeviceModelBase>
    {
        public ConditionDataGroupViewModel(IDeviceModelManager deviceModelManager)
          : base(deviceModelManager)
        {
        }

        public override string DisplayName => Common.SensorPlugin.TitleTemplates.GroupTitles.ConditionData;

        public override int SortingIndex => 3;

        public override bool IsOnAlternativePane => true;

        /// <summary>
        /// Ignores item and matches by runtime type, so subclasses of these eight document types
        /// also qualify. The same eight-type list appears in each right-pane group in this
        /// document.
        /// </summary>
        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            return doc is Ssc1DocViewModelBase
                || doc is Ssc2DocViewModelBase
                || doc is Ssc4DocViewModelBase
                || doc is DataAcquisitionDocViewModelBase
                || doc is InputOutputDocViewModelBase
                || doc is LocalUserInterfaceDocViewModelBase
                || doc is SaveAndRestoreParametersDocViewModel
                || doc is Docs.CmDocViewModel;
        }

        /// <summary>
        /// Kept so later unit changes can reach the temperature row. It stays null until
        /// initialization creates that row, and SetUnitTextOnUiControl tolerates the null.
        /// </summary>
        private DeviceGroupTextAndTextBlockParameterViewModel _temperatureTextBlockVm;
        private ITemperatureUnitParameter _temperatureUnitParameter;

        protected override void InitializeDeviceGroupComponents()
        {
            // The change handler is handed in before the temperature row exists. A change arriving
            // in between therefore finds _temperatureTextBlockVm null, which the null check in
            // SetUnitTextOnUiControl covers.
            _temperatureUnitParameter = AddToObservedParameters(DeviceModel.GetParameter<TemperatureUnitParameter>(), TemperatureUnitParameter_ValueChanged);

            // Operating state
            AddComponent(new DeviceGroupTextAndTextBlockParameterViewModel(DeviceModel.GetParameter<DeviceStateParameter>(), true));

            // BootCyclesLifeTime
            AddComponent(new DeviceGroupTextAndTextBlockParameterViewModel(DeviceModel.GetParameter<BootCyclesLifeTimeParameter>(), true));

            // Quality value
            if (DeviceModel.IsParameterAttached<QualityValueParameter>())
            {
                // Only devices that attach this parameter get a quality row, while the other four
                // rows are requested unconditionally.
                AddComponent(new DeviceGroupTextAndTextBlockParameterViewModel(DeviceModel.GetParameter<QualityValueParameter>(), true));
            }

            // Device temperature
            _temperatureTextBlockVm = AddComponent(new DeviceGroupTextAndTextBlockParameterViewModel(DeviceModel.GetParameter<DeviceTemperatureParameter>(), true));

            // Actual power supply voltage
            AddComponent(new DeviceGroupTextAndTextBlockParameterViewModel(DeviceModel.GetParameter<ActualPowerSupplyVoltageParameter>(), true));

            // Must run after both fields are assigned, because it reads
            // _temperatureUnitParameter.Unit and writes to _temperatureTextBlockVm. It applies the
            // unit that is current at setup, before any change event arrives.
            UpdateUnitOnUiControls();
        }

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
            SetUnitTextOnUiControl(_temperatureTextBlockVm, unit);
        }

        /// <summary>
        /// Static and null-tolerant, so it can be called before the row has been created. In that
        /// case the unit is dropped, and the call at the end of initialization applies it
        /// afterwards.
        /// </summary>
        private static void SetUnitTextOnUiControl(DeviceGroupTextAndTextBlockParameterViewModel target, Unit unit)
        {
            if (target != null)
            {
                target.Unit = unit;
            }
        }
    }
}
