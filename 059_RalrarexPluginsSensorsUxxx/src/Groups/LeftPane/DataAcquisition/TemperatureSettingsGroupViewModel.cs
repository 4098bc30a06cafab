/*
 * Builds the temperature settings group for data acquisition docs. If the device model has a
 * temperature mode parameter, the group gets a source section with radio buttons and an external
 * temperature section that is visible only while the mode is External. A unit selection section
 * always follows. The temperature unit parameter is observed, so every change pushes its Unit into
 * the environmental temperature text box and keeps that box's unit in step with the selected unit.
 * The text box is kept in a field that dispose clears, and pushing a unit does nothing while that
 * field is null.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Temperature;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.Uxxx.Bases;
using Ralrarex.Plugins.Sensors.Uxxx.Docs.Bases;
using Ralrarex.Plugins.Sensors.Uxxx.DeviceModelAdditions.Interfaces;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.VisibilityConditions;

namespace Ralrarex.Plugins.Sensors.Uxxx.Groups.LeftPane.DataAcquisition
{
    public class TemperatureSettingsGroupViewModel : DeviceGroupBaseViewModel<UxxxDeviceModelBase>
    {
        private readonly IHelpTipServiceAllocator _helpTipServiceAllocator;
        
        /// <summary>
        /// Null when the device model has no temperature mode parameter, and again after dispose.
        /// SetUnitOnUiControls checks for null before using it.
        /// </summary>
        private DeviceGroupTextAndTextBoxViewModel _environmentalTempTextBoxVm;
        /// <summary>
        /// Holds the value returned by AddToObservedParameters, so the instance that raises the
        /// handler is also the one whose Unit is read.
        /// </summary>
        private ITemperatureUnitParameter _temperatureUnitParameter;


        public TemperatureSettingsGroupViewModel(IDeviceModelManager deviceModelManager, IHelpTipServiceAllocator helpTipServiceAllocator) : base(deviceModelManager)
        {
            _helpTipServiceAllocator = helpTipServiceAllocator;
        }


        #region Base implementations

        public override string DisplayName => GroupTitles.TemperatureSettings;

        public override int SortingIndex => 4;


        /// <summary>
        /// The item argument is ignored, so only the doc's type decides whether the group is
        /// attached.
        /// </summary>
        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            return doc is DataAcquisitionDocViewModelBase;
        }

        /// <summary>
        /// The field is cleared before the base dispose runs, so a unit change that arrives later
        /// hits the null guard and leaves the old text box untouched.
        /// </summary>
        protected override void DisposeDeviceGroupContainersAndComponents()
        {
            _environmentalTempTextBoxVm = null;
            base.DisposeDeviceGroupContainersAndComponents();
        }


        protected override void InitializeDeviceGroupComponents()
        {
            // The change handler is registered before any section is built. Because it fires only
            // on later changes, the first unit is pushed separately at the end of this method.
            _temperatureUnitParameter = AddToObservedParameters(DeviceModel.GetParameter<TemperatureUnitParameter>(), TemperatureUnitParameter_ValueChanged);

            if (DeviceModel.HasParameter<TemperatureModeParameter>())
            {
                var temperatureModeParameter = DeviceModel.GetParameter<TemperatureModeParameter>();
                var temperatureModeSection = AddSection(new DeviceGroupSectionViewModel("Source"));
                _helpTipServiceAllocator.Assign(temperatureModeSection, "Uxxx.TemperatureSettings");

                var temperatureModeRadioButtons = new DeviceGroupRadioButtonsViewModel(temperatureModeParameter);
                temperatureModeSection.AddComponent(temperatureModeRadioButtons);


                // The external temperature section is created only inside the mode check, because
                // its visibility is driven by the mode parameter.
                var temperatureEnvironmentSection = AddSection( new DeviceGroupSectionViewModel("External temperature setting"));
                _environmentalTempTextBoxVm = new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<EnvironmentalTemperatureParameter>());
                // The section is shown only while the mode parameter is in the External state. For
                // any other state it stays hidden.
                temperatureEnvironmentSection.VisibilityCondition = new StateVisibilityCondition(temperatureModeParameter, TemperatureModeParameter.States.External);
                temperatureEnvironmentSection.AddComponent(_environmentalTempTextBoxVm);
            }

            var temperatureUnitSection = AddSection(new DeviceGroupSectionViewModel("Unit selection"));
            var temperatureUnitRadioButtons = new DeviceGroupRadioButtonsViewModel(_temperatureUnitParameter);
            temperatureUnitSection.AddComponent(temperatureUnitRadioButtons);

            // Sets the initial unit on the text box. For example, with the unit parameter set to a
            // Fahrenheit unit, the box shows that unit before the user changes anything.
            UpdateUnitOnUiControls();
        }
        #endregion


        #region Helpers

        private void TemperatureUnitParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            UpdateUnitOnUiControls();
        }


        private void UpdateUnitOnUiControls()
        {
            SetUnitOnUiControls(_temperatureUnitParameter.Unit);
        }


        /// <summary>
        /// Returns early without error when the external temperature text box was never created or
        /// has already been disposed.
        /// </summary>
        private void SetUnitOnUiControls(Unit unit)
        {
            if (_environmentalTempTextBoxVm == null)
            {
                return;
            }

            _environmentalTempTextBoxVm.Unit = unit;
        }

        #endregion

    }
}
