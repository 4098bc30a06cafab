/*
 * Builds the temperature calibration panel for flex sensors in the calibration document. The group
 * view model creates one FlexCalibrationViewModel from the device model's calibration parameters,
 * unit selection parameter and conversion flag, initializes it and adds it as a component
 * container. That inner view model works out the current correction mode from which calibration
 * values are non-zero and shows it in a locally built combo box. Depending on the mode, it shows
 * either an offset text box or a grid of measured and calibrated rows. Choosing another mode
 * writes zero into every calibration value the new mode does not use. When the device converts
 * temperatures, that zero is 0 °C expressed in the displayed unit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using Ralrarex.Common.Flex.Devices;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.PTxx.Docs;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.Utils;

namespace Ralrarex.Plugins.Sensors.PTxx.Groups.LeftPane
{
    public class FlexCalibrationGroupViewModel : ShowWhenAllReadGroupViewModelBase<PTxxDeviceModelBase>
    {
        public FlexCalibrationGroupViewModel(IDeviceModelManager deviceModelManager)
            : base(deviceModelManager)
        {
        }

        public override string DisplayName => Visuals.SensorPlugin.Groups.GroupTitles.TemperatureCalibration;
        public override int SortingIndex => 1;

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            // The group applies only when the document is a CalibrationDocViewModel and the item's
            // model implements IFlexSensor; both conditions must hold.
            return doc is CalibrationDocViewModel && item.ItemModel is IFlexSensor;
        }

        protected override void InitializeComponents()
        {
            // The view model reads the device model when the group initializes, and Initialize
            // must run before it is added, because its components are built there.
            var viewModel = new FlexCalibrationViewModel(DeviceModel.CalibrationParameters,
                DeviceModel.GetParameter<Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.MeasurementValues.IUnitSelectionStateParameter>(),
                DeviceModel.DeviceDoesTemperatureParameterConversion);

            viewModel.Initialize();

            AddComponentContainer(viewModel);
        }

        protected override void SetupRelevantParameterCollection()
        {
            // The group's relevant parameters are the same collection that the inner view model
            // edits.
            _parameterCollection = DeviceModel.CalibrationParameters;
        }
    }

    public class FlexCalibrationViewModel : DeviceGroupComponentsContainerBaseViewModel
    {
        private readonly Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Collection.ParameterCollection _calibrationParameterCollection;
        private readonly bool _deviceDoesTemperatureParameterConversion;
        private readonly Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.MeasurementValues.IUnitSelectionStateParameter _unitParameter;

        /// <summary>
        /// This field is not readonly because it is created in InitializeComponents and cleared in
        /// Dispose.
        /// </summary>
        private Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long.LongUiParameter _correctionModeParameter;
        /// <summary>
        /// Tolerance used by IsDisabled, so values that are almost zero count as unset.
        /// </summary>
        private readonly Common.Utils.DoubleComparisonExtensions.Epsilon _temperatureValueComparisonEpsilon = new Common.Utils.DoubleComparisonExtensions.Epsilon(5);

        public FlexCalibrationViewModel(Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Collection.ParameterCollection calibrationParameterCollection,
            Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.MeasurementValues.IUnitSelectionStateParameter unitParameter, bool deviceDoesTemperatureParameterConversion)
        {
            _calibrationParameterCollection = calibrationParameterCollection;
            _unitParameter = unitParameter;
            _deviceDoesTemperatureParameterConversion = deviceDoesTemperatureParameterConversion;
        }

        public void Initialize()
        {
            InitializeComponents();
        }

        public override void Dispose()
        {
            // The mode parameter is created locally rather than taken from the device model, so it
            // is disposed here before the base container.
            _correctionModeParameter?.Dispose();
            _correctionModeParameter = null;

            base.Dispose();
        }


        /// <summary>
        /// The four states are added before SetActiveState so the inferred mode can be selected.
        /// The ValueChanged handler is attached only after that, so choosing the initial mode does
        /// not reset any calibration values.
        /// </summary>
        private void InitializeComponents()
        {
            _correctionModeParameter = new Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long.LongUiParameter();
            // CorrectionModeValueToNumberOfRows casts the numeric state value straight back to
            // CorrectionMode, so these numbers must match the enum members.
            _correctionModeParameter.AddState(new Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States.DeviceState(0, CorrectionMode.Disabled));
            _correctionModeParameter.AddState(new Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States.DeviceState(1, CorrectionMode.Offset));
            _correctionModeParameter.AddState(new Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States.DeviceState(2, CorrectionMode.Slope));
            _correctionModeParameter.AddState(new Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States.DeviceState(3, CorrectionMode.Polynomial));
            _correctionModeParameter.SetActiveState(GetCurrentCorrectionMode(_calibrationParameterCollection));
            _correctionModeParameter.ValueChanged += CorrectionModeParameterOnValueChanged;

            AddComponent(new DeviceGroupTextAndComboBoxViewModel("Correction mode", _correctionModeParameter));

            // The offset text box is visible only while the selected state is Offset.
            var stateVisibilityCondition = new Visuals.SensorPlugin.VisibilityConditions.StateVisibilityCondition(_correctionModeParameter, CorrectionMode.Offset);
            AddComponent(new DeviceGroupTextAndTextBoxViewModel("Sensor offset", GetOffsetParameter()))
                .AddVisibilityCondition(stateVisibilityCondition);


            // The grid is visible for Slope and Polynomial, and its row count is recomputed from
            // the mode value through CorrectionModeValueToNumberOfRows.
            var stateVisibilityCondition2 = new Visuals.SensorPlugin.VisibilityConditions.StateVisibilityCondition(_correctionModeParameter, new Enum[] { CorrectionMode.Slope, CorrectionMode.Polynomial });
            var correctionParametersGrid = CreateGrid(
                _calibrationParameterCollection.Parameters,
                new Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long.LongParameterObservable(_correctionModeParameter, CorrectionModeValueToNumberOfRows));
            
            correctionParametersGrid.VisibilityCondition = stateVisibilityCondition2;

            AddComponent(correctionParametersGrid);
        }

        private Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.INumericParameter GetOffsetParameter()
        {
            // The offset is the parameter at position 1 of the calibration collection.
            // GetCurrentCorrectionMode and GetParametersToReset rely on this same position.
            return _calibrationParameterCollection.GetParameter<Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.INumericParameter>(1);
        }

        /// <summary>
        /// Returns 2 rows for Slope and 3 for Polynomial. Disabled and Offset give 0, which matches
        /// the grid being hidden in those modes. Any other value throws.
        /// </summary>
        private int CorrectionModeValueToNumberOfRows(int correctionModeValue)
        {
            var correctionMode = (CorrectionMode)correctionModeValue;

            switch (correctionMode)
            {
                case CorrectionMode.Disabled:
                case CorrectionMode.Offset:
                    return 0;
                case CorrectionMode.Slope:
                    return 2;
                case CorrectionMode.Polynomial:
                    return 3;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Every change of the selected mode, including a change back to the same kind of mode,
        /// clears the values that mode does not use.
        /// </summary>
        private void CorrectionModeParameterOnValueChanged(object sender, Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.ValueChangedEventArgs<object> e)
        {
            ResetForSelectedCorrectionMode();
        }

        private void ResetForSelectedCorrectionMode()
        {
            // ActualStateFlag is the newly selected mode, so the set of parameters to clear
            // follows the selection the user just made.
            var numericParameters = GetParametersToReset(_correctionModeParameter.ActualStateFlag)
                .OfType<Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.INumericParameter>();

            // With conversion, the value written is 0 °C converted into the unit currently
            // displayed, so IsDisabled reads it back as zero. Without conversion, a plain 0 is
            // written.
            var disableValue = _deviceDoesTemperatureParameterConversion
                ? Ralrarex.Common.Utils.UnitConverter.ConvertUnit(0f, Ralrarex.Common.Utils.Unit.Celsius, GetCurrentUnit())
                : 0f;

            numericParameters.Apply(x => x.ScaledValue = disableValue);
        }

        /// <summary>
        /// Disabled clears every parameter, Offset clears everything except the offset, Slope
        /// clears the last two, and Polynomial clears nothing. A value that is not a
        /// CorrectionMode, or a CorrectionMode outside these four, reaches the throw.
        /// </summary>
        private IEnumerable<Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.IDeviceParameter> GetParametersToReset(Enum correctionMode)
        {
            if (correctionMode is CorrectionMode)
            {
                var mode = (CorrectionMode)correctionMode;

                switch (mode)
                {
                    case CorrectionMode.Disabled:
                        return _calibrationParameterCollection.Parameters;
                    case CorrectionMode.Offset:
                        // Except compares parameter objects, so only the exact instance returned
                        // by GetOffsetParameter is kept out of the list.
                        return _calibrationParameterCollection.Parameters.Except(new[] { GetOffsetParameter() });
                    case CorrectionMode.Slope:
                        // For example, with five parameters, TakeLast(2) yields the ones at
                        // positions 3 and 4.
                        return _calibrationParameterCollection.Parameters.TakeLast(2);
                    case CorrectionMode.Polynomial:
                        return Enumerable.Empty<Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.IDeviceParameter>();
                }
            }

            throw new ArgumentOutOfRangeException("correctionMode");
        }

        private DeviceGroupThreeColumnGridViewModel CreateGrid(
            IEnumerable<Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.IDeviceParameter> parameters, 
            Common.Interfaces.IObservable<int> rowCountProvider)
        {
            // The first column header is empty, and the other two label the measured and
            // calibrated values.
            var grid = new DeviceGroupThreeColumnGridViewModel(string.Empty, "Measured", "Calibrated", rowCountProvider);
            grid.AddNumericParameters(parameters.OfType<Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.INumericParameter>(), 2, x => x.ToString());

            return grid;
        }

        /// <summary>
        /// Each numeric parameter keeps its position among the numeric parameters before the
        /// non-zero filter. If only position 1 is set, the mode is Offset. If positions 0 and 1 are
        /// set, the highest is 1 but there are two values, so the mode is Slope. A highest set
        /// position of 0, 2 or 3 also gives Slope. Anything set at position 4 or later gives
        /// Polynomial.
        /// </summary>
        private CorrectionMode GetCurrentCorrectionMode(Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Collection.ParameterCollection parameterCollection)
        {
            // Non-empty parameters
            var indexedNumericParameters = parameterCollection.Parameters
                .OfType<Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.INumericParameter>()
                .WithIndex()
                .Where(x => !IsDisabled(x.Item))
                .ToArray();

            // If every numeric value is zero within the tolerance, or there are no numeric
            // parameters at all, the mode is Disabled.
            if (indexedNumericParameters.None())
            {
                return CorrectionMode.Disabled;
            }

            var maxNonEmptyIndex = indexedNumericParameters.Max(x => x.Index);
            if (maxNonEmptyIndex == 1 && indexedNumericParameters.IsSingle())
            {
                return CorrectionMode.Offset;
            }

            if (maxNonEmptyIndex <= 3)
            {
                return CorrectionMode.Slope;
            }

            return CorrectionMode.Polynomial;
        }

        /// <summary>
        /// Checks whether value of parameter is disabled (zero). 
        /// 
        /// If parameter has no temperature unit conversion only its scaled value is checked for zero.
        /// 
        /// If parameter has temperature unit conversion its scaled value must be recomputed to Celsius unit 
        /// because parameter can have any temperature unit, but calibration parameters are compared 
        /// in Celsius degrees. 
        /// Then check parameter value for zero.
        /// 
        /// </summary>
        /// <returns>True if parameter contains zero value; otherwise false.</returns>
        private bool IsDisabled(Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.INumericParameter parameter)
        {
            // Without temperature conversion, the scaled value is compared with zero as it stands.
            if (!_deviceDoesTemperatureParameterConversion)
            {
                return 0d.Equal(parameter.ScaledValue, _temperatureValueComparisonEpsilon);
            }

            var currentUnit = GetCurrentUnit();
            // The scaled value is in the unit currently selected, so it is converted to Celsius
            // before the zero test. This means a zero written by ResetForSelectedCorrectionMode
            // counts as disabled in any unit.
            var valueInCelsius = Common.Utils.UnitConverter.ConvertUnit(parameter.ScaledValue, currentUnit, Ralrarex.Common.Utils.Unit.Celsius);

            return 0d.Equal(valueInCelsius, _temperatureValueComparisonEpsilon);
        }

        private Common.Utils.Unit GetCurrentUnit()
        {
            // The unit is read from the unit selection parameter on every call, so it always
            // follows the current selection.
            return PTxxDeviceModelBase.DisplayStateToUnit(_unitParameter.ActualStateFlag);
        }
    }
}
