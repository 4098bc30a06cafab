/*
 * Turns device configuration (gear ratio, winch circumference and its unit, rotation direction)
 * into scale factors that convert device values into the user units picked in combo boxes, and
 * pushes those factors into linked text boxes. The constructor fetches the shared device
 * parameters and lets the derived class build its unit parameters, boxes and combo mappings
 * through the setup hooks. It then computes the factors, reads current values and subscribes to
 * every configuration parameter. Any later change on those parameters reruns
 * UpdateAllManualBoxFactors. Text-box errors plus an outside error string decide WritingEnabled,
 * and read and write actions walk _linkBoxesForReadWrite and report a summary through the
 * notification service.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Caliburn.Micro;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.HOGxxx.Parameters;
using Flags = Ralrarex.Plugins.Sensors.HOGxxx.Parameters.Application.HasWinchParameter.States;
using Ralrarex.Plugins.Sensors.HOGxxx.Parameters.Application;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.UserControls;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Docs.ApplicationCharts.SscApplicationViewModels
{
    /// <summary>
    /// Derived classes must implement SetupParameters and SetupComboBoxes and may override the
    /// other hooks. All of these are called from this constructor, so they run before the derived
    /// constructor body and can rely only on derived fields set by field initializers.
    /// </summary>
    public abstract class MechanicalConfigurationCalculationViewModelBase : Screen, IHaveSscApplicationInfo, IDeviceDocComponent, IDisposable
    {
        /// <summary>
        /// One inch is 25.4 mm, so multiplying millimetres by this gives inches, e.g. 50.8 ×
        /// (1/25.4) = 2.
        /// </summary>
        protected const float MillimeterToInchFactor = 1.0f/25.4f;
        /// <summary>
        /// 1 rpm is 360 degrees per 60 seconds, which is 6 degrees per second.
        /// </summary>
        protected const float RpmToDegPerSecFactor = 6f;
        /// <summary>
        /// 2π/60 ≈ 0.1047, so 1 rpm equals about 0.1047 rad/s. The RadianPerSecond case in
        /// GetMechanicalFactor uses this factor; a position in radians takes 2π per revolution.
        /// </summary>
        protected const float RpmToRadPerSecFactor = 2f*(float) Math.PI/60f;
        private readonly IApplicationDirectionParameter _applicationDirectionParam;
        private readonly IWinchCircumferenceUnitParameter _circumferenceUnitParam;
        private readonly IDirectionParameter _directionParam;
        private readonly IGearRatioDenominatorParameter _gearDenominatorParam;
        private readonly IGearRatioNominatorParameter _gearNominatorParam;
        private readonly IHasEncoderParameter _hasEncoderParam;
        private readonly IHasGearsParameter _hasGearBoxParam;
        protected readonly IHasWinchParameter _hasWinchParam;
        private readonly ILinearWinchCircumferenceUnitParameter _linearCircumferenceUnitParam;
        private readonly INotificationService _notificationService;
        private readonly IWinchCircumferenceParameter _winchCircumferenceParam;

        /// <summary>
        /// Stored exactly as passed to the constructor, so it is null when the caller omits it.
        /// </summary>
        public readonly Enum SpeedMonitor;

        /// <summary>
        /// Error text supplied through SetOutsideErrorInformation; while it holds text,
        /// CheckErrorsForWriting keeps WritingEnabled false.
        /// </summary>
        private string _outsideErrorInformation;
        private bool _writingEnabled;
        /// <summary>
        /// The three unit parameters that GetCurrentWinchUnitParam chooses between: the first when
        /// there is no winch, the second for a winch in millimetres, the third for a winch in
        /// inches. Derived classes assign them.
        /// </summary>
        protected IParameterWithDeviceStates _rightUserUnits;
        protected IParameterWithDeviceStates _rightUserWinchUnits;
        protected IParameterWithDeviceStates _rightUserWinchUnitsWithInches;
        /// <summary>
        /// Boxes iterated by ReadAllVariables, ReadAllVariablesSilent and WriteAllVariables; the
        /// counts in their notifications come from this list.
        /// </summary>
        protected readonly List<ManualSyncLinkedTextBoxViewModel> _linkBoxesForReadWrite = new List<ManualSyncLinkedTextBoxViewModel>();
        /// <summary>
        /// Locally built unit parameters, collected by the CreateAndAdd helpers so that Dispose can
        /// dispose them.
        /// </summary>
        protected readonly List<IParameterWithDeviceStates> _mockParameters = new List<IParameterWithDeviceStates>();
        /// <summary>
        /// Membership marks a box as pre-gear, which makes UpdateFactors ignore gear ratio and
        /// direction for it.
        /// </summary>
        protected readonly List<ManualSyncLinkedTextBoxViewModel> _preWinchUiControls = new List<ManualSyncLinkedTextBoxViewModel>();
        /// <summary>
        /// Each map links a unit combo box to the box whose scaling follows its selection.
        /// UpdateAllManualBoxFactors walks only the upper and lower limit maps, not the two
        /// hysteresis maps.
        /// </summary>
        protected readonly Dictionary<ComboBoxParameterViewModel, ManualSyncLinkedTextBoxViewModel> _uiControlMappingsLowerHysteresis = new Dictionary<ComboBoxParameterViewModel, ManualSyncLinkedTextBoxViewModel>();
        protected readonly Dictionary<ComboBoxParameterViewModel, ManualSyncLinkedTextBoxViewModel> _uiControlMappingsLowerLimit = new Dictionary<ComboBoxParameterViewModel, ManualSyncLinkedTextBoxViewModel>();
        protected readonly Dictionary<ComboBoxParameterViewModel, ManualSyncLinkedTextBoxViewModel> _uiControlMappingsUpperHysteresis = new Dictionary<ComboBoxParameterViewModel, ManualSyncLinkedTextBoxViewModel>();
        protected readonly Dictionary<ComboBoxParameterViewModel, ManualSyncLinkedTextBoxViewModel> _uiControlMappingsUpperLimit = new Dictionary<ComboBoxParameterViewModel, ManualSyncLinkedTextBoxViewModel>();
        /// <summary>
        /// Boxes whose Error text gates WritingEnabled. Listeners are attached once, at the end of
        /// the constructor, so this list must be filled during the setup hooks.
        /// </summary>
        protected List<ManualSyncLinkedTextBoxViewModel> _textInputs = new List<ManualSyncLinkedTextBoxViewModel>();

        /// <summary>
        /// The order is needed. Parameters are fetched before SetupParameters and the hooks use
        /// them, and factors are set before the first silent read. Subscriptions come last, so no
        /// change handler runs before the boxes and maps exist.
        /// </summary>
        protected MechanicalConfigurationCalculationViewModelBase(IDeviceModel deviceModel, INotificationService notificationService, Enum speedmonitor = null)
        {
            SpeedMonitor = speedmonitor;
            _notificationService = notificationService;

            _applicationDirectionParam = deviceModel.GetParameter<IApplicationDirectionParameter>();
            _hasEncoderParam = deviceModel.GetParameter<IHasEncoderParameter>();
            _hasGearBoxParam = deviceModel.GetParameter<IHasGearsParameter>();
            _hasWinchParam = deviceModel.GetParameter<IHasWinchParameter>();
            _directionParam = deviceModel.GetParameter<IDirectionParameter>();

            _gearDenominatorParam = deviceModel.GetParameter<IGearRatioDenominatorParameter>();
            _gearNominatorParam = deviceModel.GetParameter<IGearRatioNominatorParameter>();
            _winchCircumferenceParam = deviceModel.GetParameter<IWinchCircumferenceParameter>();
            _circumferenceUnitParam = deviceModel.GetParameter<IWinchCircumferenceUnitParameter>();
            _linearCircumferenceUnitParam = deviceModel.GetParameter<ILinearWinchCircumferenceUnitParameter>();
            SetupParameters(deviceModel);

            SetupLinkBoxes();
            SetupComboBoxes();
            SetupReadonlyLinkBoxes();

            UpdateAllManualBoxFactors();
            ReadAllVariablesSilent();
            UpdateHysteresisFactors();
            AddLinkBoxesToList();

            SubscribeAllParams();
        }

        /// <summary>
        /// Set from Caliburn.Micro stores the value and raises PropertyChanged only when the value
        /// actually differs.
        /// </summary>
        public bool WritingEnabled
        {
            get => _writingEnabled;
            set => Set(ref _writingEnabled, value);
        }

        /// <summary>
        /// Removes every handler added in SubscribeAllParams, then disposes each mock parameter
        /// that implements IDisposable; the others are skipped.
        /// </summary>
        public virtual void Dispose()
        {
            UnsubscribeAllParams();
            foreach (var parameter in _mockParameters)
            {
                (parameter as IDisposable)?.Dispose();
            }
        }

        protected abstract void SetupParameters(IDeviceModel deviceModel);
        protected abstract void SetupComboBoxes();

        /// <summary>
        /// Stores the text and immediately re-evaluates WritingEnabled from it together with the
        /// current text-box errors.
        /// </summary>
        public void SetOutsideErrorInformation(string information)
        {
            _outsideErrorInformation = information;
            CheckErrorsForWriting();
        }

        /// <summary>
        /// Each box reads independently; any exception is caught and counted, so one failure does
        /// not stop the rest. The wording uses the total count: with 3 boxes and 1 failure the
        /// warning reads "2 parameters have been read successfully. 1 failed to read."
        /// </summary>
        public void ReadAllVariables()
        {
            var pluralSuffix = _linkBoxesForReadWrite.Count == 1 ? string.Empty : "s";
            var pluralVerb = _linkBoxesForReadWrite.Count == 1 ? "has" : "have";
            var errorCount = 0;
            foreach (var dataPoint in _linkBoxesForReadWrite)
            {
                try
                {
                    dataPoint.ReadFromParameter();
                }
                catch
                {
                    errorCount++;
                }
            }
            if (errorCount == 0)
            {
                _notificationService.NotifySuccess("Finished reading parameters", $"{_linkBoxesForReadWrite.Count} parameter{pluralSuffix} {pluralVerb} been read successfully.", new DisplayOptions(DisplayDuration.For3Seconds));
                // Only a fully successful read enables writing; a partial failure leaves
                // WritingEnabled as it was.
                WritingEnabled = true;
            }
            else
            {
                _notificationService.NotifyWarning("Finished reading parameters", $"{_linkBoxesForReadWrite.Count - errorCount} parameter{pluralSuffix} {pluralVerb} been read successfully. {errorCount} failed to read.", new DisplayOptions(DisplayDuration.For3Seconds));
            }
        }

        /// <summary>
        /// Mirrors ReadAllVariables for writing: exceptions are swallowed and counted, and
        /// WritingEnabled is neither checked nor changed here.
        /// </summary>
        public void WriteAllVariables()
        {
            var pluralSuffix = _linkBoxesForReadWrite.Count == 1 ? string.Empty : "s";
            var pluralVerb = _linkBoxesForReadWrite.Count == 1 ? "has" : "have";
            var errorCount = 0;
            foreach (var dataPoint in _linkBoxesForReadWrite)
            {
                try
                {
                    dataPoint.WriteToParameter();
                }
                catch
                {
                    errorCount++;
                }
            }

            if (errorCount == 0)
            {
                _notificationService.NotifySuccess("Finished writing parameters", $"{_linkBoxesForReadWrite.Count} parameter{pluralSuffix} {pluralVerb} been written successfully.", new DisplayOptions(DisplayDuration.For3Seconds));
            }
            else
            {
                _notificationService.NotifyWarning("Finished writing parameters", $"{_linkBoxesForReadWrite.Count - errorCount} parameter{pluralSuffix} {pluralVerb} been written successfully. {errorCount} failed to write.", new DisplayOptions(DisplayDuration.For3Seconds));
            }
        }

        /// <summary>
        /// Picks the unit parameter that matches the winch state. For either winch kind, the
        /// matching circumference unit parameter decides millimetres versus inches.
        /// </summary>
        protected IParameterWithDeviceStates GetCurrentWinchUnitParam()
        {
            switch (_hasWinchParam.ActualStateFlag)
            {
                case Flags.WithoutWinch:
                    return _rightUserUnits;
                case Flags.WithLinearWinch:
                    return CheckMmUsed(_linearCircumferenceUnitParam) ? _rightUserWinchUnits : _rightUserWinchUnitsWithInches;
                case Flags.WithWinch:
                    return CheckMmUsed(_circumferenceUnitParam) ? _rightUserWinchUnits : _rightUserWinchUnitsWithInches;
            }
            // Reached only for a state none of the three cases covers; the state title is passed
            // as the exception's parameter name.
            throw new ArgumentOutOfRangeException(_hasWinchParam.ActualStateTitle);
        }

        /// <summary>
        /// Millimetres are assumed whenever the inch unit is not active.
        /// </summary>
        private bool CheckMmUsed(IWinchCircumferenceParameterBase unitParam)
        {
            return !unitParam.UnitIsInchActive();
        }

        /// <summary>
        /// Empty hooks for derived classes. The constructor calls SetupLinkBoxes, SetupComboBoxes
        /// and SetupReadonlyLinkBoxes before any factor exists, and UpdateHysteresisFactors and
        /// AddLinkBoxesToList after the first silent read.
        /// </summary>
        protected virtual void SetupLinkBoxes()
        {
        }

        protected virtual void SetupReadonlyLinkBoxes()
        {
        }

        protected virtual void UpdateHysteresisFactors()
        {
        }

        protected virtual void AddLinkBoxesToList()
        {
        }

        #region Update Manual Factors

        /// <summary>
        /// Same loop as ReadAllVariables but without notifications. With an empty list nothing is
        /// read, the error count stays 0 and writing is enabled.
        /// </summary>
        protected void ReadAllVariablesSilent()
        {
            var errorCount = 0;
            foreach (var dataPoint in _linkBoxesForReadWrite)
            {
                try
                {
                    dataPoint.ReadFromParameter();
                }
                catch
                {
                    errorCount++;
                }
            }

            if (errorCount == 0)
            {
                WritingEnabled = true;
            }
        }

        /// <summary>
        /// The result is the gear factor times the ±1 direction factor times a unit conversion.
        /// Example: denominator 1 over nominator 2 gives 0.5, and a direction of -1 then gives
        /// Degree = 0.5 × -1 × 360 = -180 and RoundsPerMin = -0.5.
        /// </summary>
        protected virtual float GetMechanicalFactor(Unit speedUnit, bool isPreGear)
        {
            var (gearFactor, ropeFactor) = GetGearFactorAndRopeLengthFactor();

            // Divides the rope factor by 60 for per-second units: a rope factor of 120 gives 2, so
            // with gear 0.5 and direction 1 MillimeterPerSecond is 1.
            var linearRopeFactor = 1f / 60f * ropeFactor;

            var directionFactor = GetDirectionFactor();
            // Pre-gear boxes drop gear and direction but still get the rope factor for length
            // units.
            if (isPreGear)
            {
                gearFactor = 1;
                directionFactor = 1;
            }

            switch (speedUnit)
            {
                case Unit.Revolutions:
                case Unit.RoundsPerMin:
                    return gearFactor * directionFactor;
                case Unit.RadianPerSecond:
                    // e.g. with gear and direction 1, the factor is about 0.1047, so 10 rpm shows
                    // as about 1.047.
                    return gearFactor * directionFactor * RpmToRadPerSecFactor;
                case Unit.Radian:
                    // One revolution is 2π, about 6.283 radians.
                    return gearFactor * directionFactor * 2f * (float) Math.PI;
                case Unit.DegreePerSecond:
                    return gearFactor * directionFactor * RpmToDegPerSecFactor;
                case Unit.Degree:
                    return gearFactor * directionFactor * 360f;
                case Unit.Millimeter:
                    return gearFactor * directionFactor * ropeFactor;
                case Unit.MillimeterPerSecond:
                    return gearFactor * directionFactor * linearRopeFactor;
                case Unit.Inch:
                    // e.g. a rope factor of 254 with gear and direction 1 gives 254 × 1/25.4 = 10.
                    return gearFactor * directionFactor * ropeFactor * MillimeterToInchFactor;
                case Unit.InchPerSecond:
                    return gearFactor * directionFactor * linearRopeFactor * MillimeterToInchFactor;
                // Units not listed yield NaN rather than throwing.
                default:
                    return float.NaN;
            }
        }

        /// <summary>
        /// Returns 1 when the application direction's scaled value equals the direction state's
        /// value within 0.001, otherwise -1; e.g. 1 and 1 give 1, while 0 and 1 give -1.
        /// </summary>
        protected int GetDirectionFactor()
        {
            return Math.Abs(_applicationDirectionParam.ScaledValue - _directionParam.ActualDeviceState.Value) < 0.001
                       ? 1
                       : -1;
        }

        // Update mapped TextboxViewModel for manual to real boxes
        protected void UpdateAllManualBoxFactors()
        {
            // Called from the constructor and from every configuration change handler, so limit
            // boxes always follow the current gear, winch and direction settings.
            foreach (var comboVm in _uiControlMappingsUpperLimit.Keys)
            {
                var linkedBox = _uiControlMappingsUpperLimit[comboVm];
                UpdateFactors(comboVm, linkedBox);
            }

            foreach (var comboVm in _uiControlMappingsLowerLimit.Keys)
            {
                var linkedBox = _uiControlMappingsLowerLimit[comboVm];
                UpdateFactors(comboVm, linkedBox);
            }
        }

        /// <summary>
        /// Returns silently when either side is missing or nothing is selected. GetSelectedUnit
        /// throws InvalidEnumArgumentException if the selected flag is not one of the
        /// SpeedUnitParameter.States it maps.
        /// </summary>
        protected virtual void UpdateFactors(ComboBoxParameterViewModel comboVm, ManualSyncLinkedTextBoxViewModel linkedBox)
        {
            if (comboVm == null || linkedBox == null || comboVm.SelectedItem == null)
            {
                return;
            }
            var selectedUnit = GetSelectedUnit(comboVm.SelectedItem.Flag);
            var prewinches = _preWinchUiControls.Contains(linkedBox);
            linkedBox.UpdateFactor(GetMechanicalFactor(selectedUnit, prewinches));
        }

        #endregion

        #region Create UnitParameters

        /// <summary>
        /// Each CreateAndAdd helper registers the new parameter in _mockParameters so Dispose will
        /// release it; building one through the private factories directly skips that registration.
        /// </summary>
        protected IParameterWithDeviceStates CreateAndAddSpeedUnitParam()
        {
            var param = CreateSpeedUnitParam();
            _mockParameters.Add(param);
            return param;
        }

        protected IParameterWithDeviceStates CreateAndAddSpeedUnitWithWinchParam(Unit unit)
        {
            var param = CreateSpeedUnitWithLinearParam(unit);
            _mockParameters.Add(param);
            return param;
        }

        protected IParameterWithDeviceStates CreateAndAddDirectionUnitParam()
        {
            var param = CreateLimitedDirectionUnitParam();
            _mockParameters.Add(param);
            return param;
        }

        protected IParameterWithDeviceStates CreateAndAddDirectionUnitWithWinchParam(Unit unit)
        {
            var param = CreateLimitedDirectionUnitWithWinchParam(unit);
            _mockParameters.Add(param);
            return param;
        }

        /// <summary>
        /// Builds a standalone parameter with state values 0 for rpm, 1 for rad/s and 2 for deg/s.
        /// The default is the first state EnumDeviceStates yields, and rpm is made active.
        /// </summary>
        private static IParameterWithDeviceStates CreateSpeedUnitParam()
        {
            var unitParam = new LongUiParameter(null);
            unitParam.AddState(new DeviceState(0, SpeedUnitParameter.States.UnitRpm, null));
            unitParam.AddState(new DeviceState(1, SpeedUnitParameter.States.UnitRadPerSec, null));
            unitParam.AddState(new DeviceState(2, SpeedUnitParameter.States.UnitsDegPerSec, null));
            unitParam.DefaultDeviceState = unitParam.EnumDeviceStates().First();
            unitParam.SetActiveState(SpeedUnitParameter.States.UnitRpm);
            return unitParam;
        }

        /// <summary>
        /// Same three states plus one linear state: value 3 for Millimeter, value 4 for Inch. Any
        /// other unit adds nothing and leaves only the rotational choices.
        /// </summary>
        private static IParameterWithDeviceStates CreateSpeedUnitWithLinearParam(Unit unit)
        {
            var unitParam = new LongUiParameter(null);
            unitParam.AddState(new DeviceState(0, SpeedUnitParameter.States.UnitRpm, null));
            unitParam.AddState(new DeviceState(1, SpeedUnitParameter.States.UnitRadPerSec, null));
            unitParam.AddState(new DeviceState(2, SpeedUnitParameter.States.UnitsDegPerSec, null));
            switch (unit)
            {
                case Unit.Millimeter:
                    unitParam.AddState(new DeviceState(3, SpeedUnitParameter.States.UnitMmPerSec, null));
                    break;
                case Unit.Inch:
                    unitParam.AddState(new DeviceState(4, SpeedUnitParameter.States.UnitInchPerSec, null));
                    break;
            }
            unitParam.DefaultDeviceState = unitParam.EnumDeviceStates().First();
            unitParam.SetActiveState(SpeedUnitParameter.States.UnitRpm);
            return unitParam;
        }

        /// <summary>
        /// Position counterpart of CreateSpeedUnitParam, offering revolution, radian and degree
        /// with revolution active.
        /// </summary>
        private static IParameterWithDeviceStates CreateLimitedDirectionUnitParam()
        {
            var unitParam = new LongUiParameter(null);
            unitParam.AddState(new DeviceState(0, SpeedUnitParameter.States.UnitRevolution, null));
            unitParam.AddState(new DeviceState(1, SpeedUnitParameter.States.UnitRad, null));
            unitParam.AddState(new DeviceState(2, SpeedUnitParameter.States.UnitsDeg, null));
            unitParam.DefaultDeviceState = unitParam.EnumDeviceStates().First();
            unitParam.SetActiveState(SpeedUnitParameter.States.UnitRevolution);
            return unitParam;
        }

        /// <summary>
        /// Adds mm as 3 or inch as 4 after the three angular states, mirroring
        /// CreateSpeedUnitWithLinearParam.
        /// </summary>
        private static IParameterWithDeviceStates CreateLimitedDirectionUnitWithWinchParam(Unit unit)
        {
            var unitParam = new LongUiParameter(null);
            unitParam.AddState(new DeviceState(0, SpeedUnitParameter.States.UnitRevolution, null));
            unitParam.AddState(new DeviceState(1, SpeedUnitParameter.States.UnitRad, null));
            unitParam.AddState(new DeviceState(2, SpeedUnitParameter.States.UnitsDeg, null));
            switch (unit)
            {
                case Unit.Millimeter:
                    unitParam.AddState(new DeviceState(3, SpeedUnitParameter.States.UnitMm, null));
                    break;
                case Unit.Inch:
                    unitParam.AddState(new DeviceState(4, SpeedUnitParameter.States.UnitInch, null));
                    break;
            }
            unitParam.DefaultDeviceState = unitParam.EnumDeviceStates().First();
            unitParam.SetActiveState(SpeedUnitParameter.States.UnitRevolution);
            return unitParam;
        }

        #endregion

        /// <summary>
        /// Shared handler for every configuration parameter except the two direction parameters,
        /// which have their own handlers; derived classes can override it to recompute more.
        /// </summary>
        protected virtual void ConfigurationParam_ValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            UpdateAllManualBoxFactors();
        }

        /// <summary>
        /// Returns the tuple (gear factor, rope factor) that GetMechanicalFactor multiplies
        /// together.
        /// </summary>
        protected (float, float) GetGearFactorAndRopeLengthFactor()
        {
            float ropeLength;
            // The float cast makes the division fractional, so denominator 3 and nominator 2 give
            // 1.5. A zero nominator yields 0 instead of dividing by zero, which zeroes every
            // factor while a gearbox is on.
            var gearFactor = _gearNominatorParam.Value == 0 ? 0 : (float) _gearDenominatorParam.Value / _gearNominatorParam.Value;
            var winchRadius = _winchCircumferenceParam.Value;

            var hasGearBox = _hasGearBoxParam.ActualStateFlag is HasGearsParameter.States.WithGears;
            var sensorHasWinch = !(_hasWinchParam.ActualStateFlag is Flags.WithoutWinch);
            var isLinearSensor = _hasWinchParam.ActualStateFlag is Flags.WithLinearWinch;

            // Without a gearbox the stored ratio is ignored and the gear factor is 1.
            if (!hasGearBox)
            {
                gearFactor = 1;
            }

            // Without a winch the rope factor is 0, so length units get factor 0. Linear and
            // rotary winches both use the circumference parameter's value unchanged.
            if (!sensorHasWinch)
            {
                ropeLength = 0;
            }
            else if (isLinearSensor)
            {
                ropeLength = winchRadius;
            }
            else
            {
                ropeLength = winchRadius;
            }

            return (gearFactor, ropeLength);
        }

        #region Parameter Eventhandlers

        // Will stop writing true/real values if errors exist in a setting
        private void AddErrorListeners()
        {
            // Every text input reports changes to InputBox_ValueChanged, which re-evaluates
            // WritingEnabled.
            foreach (var box in _textInputs)
            {
                box.ValueChanged += InputBox_ValueChanged;
            }
        }

        private void RemoveErrorListeners()
        {
            // Walks the current list, so it must hold the same boxes that AddErrorListeners
            // subscribed.
            foreach (var box in _textInputs)
            {
                box.ValueChanged -= InputBox_ValueChanged;
            }
        }

        private void InputBox_ValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            CheckErrorsForWriting();
        }

        private void CheckErrorsForWriting()
        {
            // All returns true on an empty list, so without text inputs only the outside error
            // text decides.
            WritingEnabled = _textInputs.All(x => x.Error.IsNullOrEmpty()) && _outsideErrorInformation.IsNullOrEmpty();
        }

        /// <summary>
        /// Must stay in step with UnsubscribeAllParams, which removes each handler by the same
        /// delegate; a handler added here but not removed there keeps firing after Dispose.
        /// </summary>
        private void SubscribeAllParams()
        {
            // The encoder flag plays no part in the factor calculation; its change only triggers a
            // recompute.
            _hasEncoderParam.SubscribeValueChanged(ConfigurationParam_ValueChanged);
            _hasGearBoxParam.SubscribeValueChanged(ConfigurationParam_ValueChanged);
            _hasWinchParam.SubscribeValueChanged(ConfigurationParam_ValueChanged);
            _gearDenominatorParam.SubscribeValueChanged(ConfigurationParam_ValueChanged);
            _gearNominatorParam.SubscribeValueChanged(ConfigurationParam_ValueChanged);
            _winchCircumferenceParam.SubscribeValueChanged(ConfigurationParam_ValueChanged);
            // Direction changes can flip the sign from GetDirectionFactor, so all limit boxes are
            // rescaled.
            _directionParam.SubscribeValueChanged(DirectionParam_ValueChanged);
            _linearCircumferenceUnitParam.SubscribeValueChanged(ConfigurationParam_ValueChanged);
            _circumferenceUnitParam.SubscribeValueChanged(ConfigurationParam_ValueChanged);
            _applicationDirectionParam.SubscribeValueChanged(ApplicationDirectionParam_PropertyChanged);

            AddErrorListeners();
        }

        private void DirectionParam_ValueChanged(object sender, ValueChangedEventArgs<Object> e)
        {
            UpdateAllManualBoxFactors();
        }

        private void ApplicationDirectionParam_PropertyChanged(object sender, ValueChangedEventArgs<Object> e)
        {
            UpdateAllManualBoxFactors();
        }

        private void UnsubscribeAllParams()
        {
            _hasEncoderParam.UnsubscribeValueChanged(ConfigurationParam_ValueChanged);
            _hasGearBoxParam.UnsubscribeValueChanged(ConfigurationParam_ValueChanged);
            _hasWinchParam.UnsubscribeValueChanged(ConfigurationParam_ValueChanged);
            _gearDenominatorParam.UnsubscribeValueChanged(ConfigurationParam_ValueChanged);
            _gearNominatorParam.UnsubscribeValueChanged(ConfigurationParam_ValueChanged);
            _winchCircumferenceParam.UnsubscribeValueChanged(ConfigurationParam_ValueChanged);
            _directionParam.UnsubscribeValueChanged(DirectionParam_ValueChanged);
            _linearCircumferenceUnitParam.UnsubscribeValueChanged(ConfigurationParam_ValueChanged);
            _circumferenceUnitParam.UnsubscribeValueChanged(ConfigurationParam_ValueChanged);
            _applicationDirectionParam.UnsubscribeValueChanged(ApplicationDirectionParam_PropertyChanged);

            RemoveErrorListeners();
        }

        /// <summary>
        /// Maps a combo box flag to a Unit, with speed states going to per-second or per-minute
        /// units and position states to plain units. A null flag, another enum type or an unlisted
        /// state falls through to the exception.
        /// </summary>
        protected static Unit GetSelectedUnit(Enum selectedItemFlag)
        {
            if (selectedItemFlag is SpeedUnitParameter.States)
            {
                switch ((SpeedUnitParameter.States) selectedItemFlag)
                {
                    case SpeedUnitParameter.States.UnitRpm:
                        return Unit.RoundsPerMin;
                    case SpeedUnitParameter.States.UnitRevolution:
                        return Unit.Revolutions;
                    case SpeedUnitParameter.States.UnitInch:
                        return Unit.Inch;
                    case SpeedUnitParameter.States.UnitInchPerSec:
                        return Unit.InchPerSecond;
                    case SpeedUnitParameter.States.UnitsDeg:
                        return Unit.Degree;
                    case SpeedUnitParameter.States.UnitsDegPerSec:
                        return Unit.DegreePerSecond;
                    case SpeedUnitParameter.States.UnitMm:
                        return Unit.Millimeter;
                    case SpeedUnitParameter.States.UnitMmPerSec:
                        return Unit.MillimeterPerSecond;
                    case SpeedUnitParameter.States.UnitRad:
                        return Unit.Radian;
                    case SpeedUnitParameter.States.UnitRadPerSec:
                        return Unit.RadianPerSecond;
                }
            }
            throw new InvalidEnumArgumentException();
        }

        #endregion
    }
}
