/*
 * Backs a device view that shows and edits the mechanical chain of encoder, gearbox and winch or
 * spindle. It reads and writes device-model parameters that are looked up once in the constructor.
 * Value-changed and factor-changed notifications from those parameters flow into handlers that
 * refresh the three chain images, the rotation images, the combo-box selections and the winch
 * input. The gear-ratio and circumference text properties write parsed numbers back to the
 * parameters. Validation runs through the IDataErrorInfo indexer, which also totals the errors of
 * all three inputs and raises ErrorStatusChanged when that total changes. Subscriptions made in
 * the constructor stay live until Dispose removes them.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Events;
using Ralrarex.Common.Utils;
using Ralrarex.Common.HelpTip;
using Ralrarex.Common.Interfaces;
using Ralrarex.Plugins.Sensors.HOGxxx.Parameters;
using Ralrarex.Plugins.Sensors.HOGxxx.Parameters.Application;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.UserControls;
using Ralrarex.Visuals.SensorPlugin.UserControls.Validator;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors.DisplayFormat;
using Caliburn.Micro;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Docs.ApplicationCharts
{
    public class MechanicalChartViewModel : Screen, IDeviceDocComponent, IDisposable, IDataErrorInfo, IHaveHelpTip, IHaveHelpTipService
    {
        /// <summary>
        /// Images are built with Path.Combine on this prefix, and because it already ends in '/',
        /// no separator is added, giving for example
        /// "/Ralrarex.Plugins.Sensors.HOGxxx;Component/resources/applicationWinch.png".
        /// </summary>
        private const string ResourcePath = "/Ralrarex.Plugins.Sensors.HOGxxx;Component/resources/";
        private readonly IApplicationDirectionParameter _applicationDirectionParam;
        private readonly IWinchCircumferenceParameter _circumferenceParam;
        private readonly IWinchCircumferenceUnitParameter _circumferenceUnitParam;
        private readonly NumericInputValidator _denominatorInputValidator;
        private readonly IDirectionParameter _directionParam;
        private readonly IGearRatioDenominatorParameter _gearDenominatorParam;
        private readonly IGearRatioNominatorParameter _gearNominatorParam;
        private readonly IHasGearsParameter _hasGearBoxParam;
        private readonly IHasEncoderParameter _hasMotorParam;
        private readonly IHasWinchParameter _hasWinchParam;
        private readonly ILinearWinchCircumferenceUnitParameter _linearCircumferenceUnitParam;
        private readonly NumericInputValidator _numeratorInputValidator;
        private readonly NumericInputValidator _winchInputValidator;
        /// <summary>
        /// The unit parameter matching the current winch type. It stays null until the winch state
        /// is WithWinch or WithLinearWinch; while it is null, circumference text is treated as
        /// whole numbers and UpdateCircumferenceData does nothing.
        /// </summary>
        private IWinchCircumferenceParameterBase _activeWinchUnitParam;
        private string _centerImage;
        /// <summary>
        /// Error total from the last CheckAllErrors run. It starts at 0, so a first check that
        /// finds no errors raises no event.
        /// </summary>
        private int _currentErrorCount;
        private string _currentRotationImage;
        private string _denominatorData;
        private string _editRotationImage;
        /// <summary>
        /// Concatenated validator messages from the last CheckAllErrors run, passed as the value of
        /// ErrorStatusChanged.
        /// </summary>
        private string _errorCollection;
        private bool _gearBoxActive;
        private string _leftImage;
        private string _numeratorData;
        private string _rightImage;
        private bool _winchActive;
        private ComboBoxParameterViewModel _winchCircumferenceComboBox;
        private string _winchCircumferenceData;
        private object _winchText;

        /// <summary>
        /// Formats the circumference for inch units and is built with 2, while the handler below
        /// serves the other units, is built with 0 and takes ulong values.
        /// </summary>
        private readonly FloatDecDisplayFormatHandler _winchCircumferenceFloatDisplayFormatHandler =
            new FloatDecDisplayFormatHandler(2);

        private readonly UIntegerDecDisplayFormatHandler _winchCircumferenceUIntegerDisplayFormatHandler =
            new UIntegerDecDisplayFormatHandler(0);

        private const string ImageEncoder = "applicationEncoder.png";
        private const string ImageNoEncoder = "applicationNoEncoder.png";
        private const string ImageGearBox = "applicationGearBox.png";
        private const string ImageNoGearBox = "applicationNoGearBox.png";
        private const string ImageWinch = "applicationWinch.png";
        private const string ImageNoWinch = "applicationNoWinch.png";
        private const string ImageLinearWinch = "applicationLinearWinch.png";

        private const string ImageDirectionCw = "HOG_RotationCW.png";

        private const string ImageDirectionCcw = "HOG_RotationCCW.png";

        /// <summary>
        /// The steps run in a fixed order. Parameters are looked up, subscribed to and wrapped in
        /// validators and combo boxes before the Initialize methods read them. The winch section
        /// comes before the input boxes so that _activeWinchUnitParam is chosen before the
        /// circumference text is parsed.
        /// </summary>
        public MechanicalChartViewModel(IDeviceModel deviceModel)
        {
            _hasMotorParam = deviceModel.GetParameter<IHasEncoderParameter>();
            _hasGearBoxParam = deviceModel.GetParameter<IHasGearsParameter>();
            _hasWinchParam = deviceModel.GetParameter<IHasWinchParameter>();
            _gearDenominatorParam = deviceModel.GetParameter<IGearRatioDenominatorParameter>();
            _gearNominatorParam = deviceModel.GetParameter<IGearRatioNominatorParameter>();
            _circumferenceParam = deviceModel.GetParameter<IWinchCircumferenceParameter>();
            _circumferenceUnitParam = deviceModel.GetParameter<IWinchCircumferenceUnitParameter>();
            _linearCircumferenceUnitParam = deviceModel.GetParameter<ILinearWinchCircumferenceUnitParameter>();
            _directionParam = deviceModel.GetParameter<IDirectionParameter>();
            _applicationDirectionParam = deviceModel.GetParameter<IApplicationDirectionParameter>();
            SubscribeParameters();
            _numeratorInputValidator = new NumericInputValidator(_gearNominatorParam.Limiter, false);
            _denominatorInputValidator = new NumericInputValidator(_gearDenominatorParam.Limiter, false);
            // Circumference input is checked against a fixed range of 0 to 5000, while the two
            // gear-ratio inputs take their limits from the parameters' limiters.
            _winchInputValidator = new NumericInputValidator(0d, 5000d, false);
            EncoderComboBox = new ComboBoxParameterViewModel(_hasMotorParam);
            GearBoxComboBox = new ComboBoxParameterViewModel(_hasGearBoxParam);
            WinchComboBox = new ComboBoxParameterViewModel(_hasWinchParam);
            InitializeWinchSection();
            InitializeInputBoxesValues();
            InitializeImages();
            UpdateGearBoxVisibility();
        }

        /// <summary>
        /// Raised by CheckAllErrors only when the number of failing inputs changes; the event value
        /// is the concatenated message text.
        /// </summary>
        public event EventHandler<ValueChangedEventArgs<object>> ErrorStatusChanged;

        public bool WinchActive
        {
            get => _winchActive;
            set => Set(ref _winchActive, value);
        }

        public bool GearBoxActive
        {
            get => _gearBoxActive;
            set => Set(ref _gearBoxActive, value);
        }

        public ComboBoxViewModel EncoderComboBox { get; }

        public ComboBoxViewModel GearBoxComboBox { get; }

        public ComboBoxViewModel WinchComboBox { get; }

        public ComboBoxParameterViewModel WinchCircumferenceComboBox
        {
            get => _winchCircumferenceComboBox;
            set => Set(ref _winchCircumferenceComboBox, value);
        }

        public string CurrentRotationImage
        {
            get => _currentRotationImage;
            set => Set(ref _currentRotationImage, value);
        }

        public string EditRotationImage
        {
            get => _editRotationImage;
            set => Set(ref _editRotationImage, value);
        }

        public string RightImage
        {
            get => _rightImage;
            set => Set(ref _rightImage, value);
        }

        public string LeftImage
        {
            get => _leftImage;
            set => Set(ref _leftImage, value);
        }

        public string CenterImage
        {
            get => _centerImage;
            set => Set(ref _centerImage, value);
        }

        public string NumeratorData
        {
            get => _numeratorData;
            set
            {
                Set(ref _numeratorData, value);
                // The raw text is kept even when it does not parse, so the view shows what was
                // typed and the error indexer can report it. Only text that parses as a long, such
                // as "12", reaches the parameter, while "12a" leaves the parameter at its old
                // value.
                if (long.TryParse(value, out var number))
                    _gearNominatorParam.Value = number;
            }
        }

        public string DenominatorData
        {
            get => _denominatorData;
            set
            {
                Set(ref _denominatorData, value);
                // Same rule as NumeratorData: text that does not parse is stored for validation
                // but never written to the gear denominator parameter.
                if (long.TryParse(value, out var number))
                    _gearDenominatorParam.Value = number;
            }
        }

        public string WinchCircumferenceData
        {
            get => _winchCircumferenceData;
            set
            {
                // With inch units the text is parsed as a float, shown through the handler built
                // with 2 and written as a float. Text that does not parse is stored as typed, and
                // the parameter keeps its value.
                if (_activeWinchUnitParam != null && _activeWinchUnitParam.UnitIsInchActive())
                {
                    if (float.TryParse(value, out var floatText))
                    {
                        var displayValue = _winchCircumferenceFloatDisplayFormatHandler.FormatForDisplay(floatText);
                        Set(ref _winchCircumferenceData, displayValue);
                        _circumferenceParam.ScaledValue = floatText;
                    }
                    else
                    {
                        Set(ref _winchCircumferenceData, value);
                    }
                }
                else
                {
                    // For other units, or before any unit is chosen, both parses below run in
                    // turn. Integer text such as "12" passes both, so the value is formatted and
                    // written twice with the same result, while "12.6" fails this parse and is
                    // handled only by the float branch.
                    if (long.TryParse(value, out var number) && number >= 0)
                    {
                        var displayValue = _winchCircumferenceUIntegerDisplayFormatHandler.FormatForDisplay((ulong)number);
                        Set(ref _winchCircumferenceData, displayValue);
                        _circumferenceParam.ScaledValue = number;
                    }

                    // Math.Round rounds half to even here, so "12.6" becomes 13, "2.5" becomes 2
                    // and "3.5" becomes 4; the rounded whole number then replaces the typed text
                    // in the box.
                    if (float.TryParse(value, out var floatValue) && floatValue >= 0)
                    {
                        // Negative text such as "-3" does not reach this block, so the cast to
                        // ulong only sees values of zero or more.
                        var number2 = (ulong)System.Math.Round(floatValue);
                        var displayValue = _winchCircumferenceUIntegerDisplayFormatHandler.FormatForDisplay(number2);
                        Set(ref _winchCircumferenceData, displayValue);
                        _circumferenceParam.ScaledValue = number2;
                    }
                    else
                    {
                        // This runs only when the float parse fails or the value is negative;
                        // the integer branch above never writes raw text back.
                        Set(ref _winchCircumferenceData, value);
                    }
                }
            }
        }

        /// <summary>
        /// IDataErrorInfo entry point: it validates the named property, stores the message in Error
        /// and, as a side effect, refreshes the overall error total.
        /// </summary>
        public string this[string columnName] => GetErrors(columnName);

        /// <summary>
        /// Holds the message for the property most recently passed to the indexer, not a summary of
        /// all inputs.
        /// </summary>
        public string Error { get; private set; }

        public object WinchText
        {
            get => _winchText;
            set => Set(ref _winchText, value);
        }

        public void Dispose()
        {
            UnsubscribeParameters();
        }

        /// <inheritdoc />
        public IHelpTipService HelpTipService { get; set; }

        /// <inheritdoc />
        public string HelpId { get; set; }

        /// <inheritdoc />
        public bool HelpIsValid { get; set; }

        public void HelpTipButtonPressed(object args)
        {
            // Help opens only when args carries a popup and a help service has been assigned;
            // otherwise the press is ignored.
            if (args is IHavePopup popupObj)
                HelpTipService?.Show(this.HelpId, popupObj);
        }

        public void SwitchDirection()
        {
            // Flips the application direction: clockwise becomes 1 and shows the counter-clockwise
            // image, anything else becomes 0 and shows the clockwise image. The image is set
            // before the write, and ApplicationDirectionParam_ValueChanged sets it again from the
            // parameter if the write notifies.
            if (_applicationDirectionParam.DirectionIsCw())
            {
                EditRotationImage = Path.Combine(ResourcePath, ImageDirectionCcw);
                _applicationDirectionParam.ScaledValue = 1;
            }
            else
            {
                EditRotationImage = Path.Combine(ResourcePath, ImageDirectionCw);
                _applicationDirectionParam.ScaledValue = 0;
            }
        }

        private void InvokeErrorStatusChangedEvent()
        {
            ErrorStatusChanged?.Invoke(this, new ValueChangedEventArgs<object>(_errorCollection));
        }

        /// <summary>
        /// Runs after InitializeWinchSection, so the winch text set here from ScaledValue
        /// replaces the text already formatted from it.
        /// </summary>
        private void InitializeInputBoxesValues()
        {
            // Each assignment goes through its property setter, so the parameters are written back
            // with the values just read from them.
            DenominatorData = _gearDenominatorParam.Value.ToString(CultureInfo.CurrentCulture);
            NumeratorData = _gearNominatorParam.Value.ToString(CultureInfo.CurrentCulture);
            // Convert.ToString here and the float.TryParse calls in the setter both use the
            // current culture, so a decimal separator written here is read back the same way.
            WinchCircumferenceData = Convert.ToString(_circumferenceParam.ScaledValue, CultureInfo.CurrentCulture);
        }

        private void CircumferenceParam_FactorChanged(object sender, FactorChangedEventArgs e)
        {
            UpdateCircumferenceData();
        }

        /// <summary>
        /// Formats ScaledValue for the active unit and assigns it through the
        /// WinchCircumferenceData setter, which parses the text again and writes the value back to
        /// the parameter. With no active unit, nothing is shown or written.
        /// </summary>
        private void UpdateCircumferenceData()
        {
            if (_activeWinchUnitParam == null) return;

            if (_activeWinchUnitParam.UnitIsInchActive())
            {
                WinchCircumferenceData =
                    _winchCircumferenceFloatDisplayFormatHandler.FormatForDisplay((float) _circumferenceParam.ScaledValue);
            }
            else
            {
                WinchCircumferenceData =
                    _winchCircumferenceUIntegerDisplayFormatHandler.FormatForDisplay((ulong) _circumferenceParam.ScaledValue);
            }
        }

        /// <summary>
        /// Resets both unit parameters to 0 whenever the view model is built, replacing any earlier
        /// unit choice on the device model. UpdateWinchDropbox is then called directly, so the
        /// section is set up even if those writes raise no notification.
        /// </summary>
        private void InitializeWinchSection()
        {
            _circumferenceUnitParam.Value = 0;
            _linearCircumferenceUnitParam.Value = 0;
            UpdateWinchDropbox();
        }

        private void WinchUnitParam_ValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            UpdateWinchDropbox();
        }

        /// <summary>
        /// Runs on unit changes and configuration changes, and rebuilds the combo box each time.
        /// Only the two winch states pick a unit parameter; without a winch, the previous combo box
        /// and active unit stay as they were.
        /// </summary>
        private void UpdateWinchDropbox()
        {
            switch (_hasWinchParam.ActualStateFlag)
            {
                case HasWinchParameter.States.WithWinch:
                    WinchCircumferenceComboBox = new ComboBoxParameterViewModel(_circumferenceUnitParam);
                    _activeWinchUnitParam = _circumferenceUnitParam;
                    break;
                case HasWinchParameter.States.WithLinearWinch:
                    WinchCircumferenceComboBox = new ComboBoxParameterViewModel(_linearCircumferenceUnitParam);
                    _activeWinchUnitParam = _linearCircumferenceUnitParam;
                    break;
            }

            // The label is chosen by comparing the state title with the description text of
            // WithLinearWinch, so it depends on ActualStateTitle matching that description
            // exactly.
            WinchText = _hasWinchParam.ActualStateTitle.Equals(
                EnumUtils.GetDescription(HasWinchParameter.States.WithLinearWinch))
                ? "Spindle pitch"
                : "Winch circumference";

            // Visibility and text are refreshed last, after _activeWinchUnitParam is chosen,
            // because UpdateCircumferenceData formats by that parameter's unit.
            UpdateWinchInputVisibility();
            UpdateCircumferenceData();
        }

        private void UpdateWinchInputVisibility()
        {
            // The winch input shows for every winch state except WithoutWinch, and a null winch
            // parameter also hides it.
            WinchActive = _hasWinchParam != null &&
                          !_hasWinchParam.IsStateActive(HasWinchParameter.States.WithoutWinch);
        }

        /// <summary>
        /// The three configuration parameters share one handler and the two unit parameters share
        /// another. The circumference parameter is watched for factor changes rather than value
        /// changes. UnsubscribeParameters must mirror this list.
        /// </summary>
        private void SubscribeParameters()
        {
            _hasMotorParam.SubscribeValueChanged(ConfigurationParam_ValueChanged);
            _hasGearBoxParam.SubscribeValueChanged(ConfigurationParam_ValueChanged);
            _hasWinchParam.SubscribeValueChanged(ConfigurationParam_ValueChanged);
            _circumferenceUnitParam.SubscribeValueChanged(WinchUnitParam_ValueChanged);
            _linearCircumferenceUnitParam.SubscribeValueChanged(WinchUnitParam_ValueChanged);
            _circumferenceParam.FactorChanged += CircumferenceParam_FactorChanged;
            _directionParam.SubscribeValueChanged(DirectionParam_ValueChanged);
            _applicationDirectionParam.SubscribeValueChanged(ApplicationDirectionParam_ValueChanged);
        }

        /// <summary>
        /// Updates the image for the device's current direction; the editable application direction
        /// has its own handler below.
        /// </summary>
        private void DirectionParam_ValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            CurrentRotationImage =
                Path.Combine(ResourcePath, _directionParam.DirectionIsCw() ? ImageDirectionCw : ImageDirectionCcw);
        }

        private void ApplicationDirectionParam_ValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            EditRotationImage = Path.Combine(ResourcePath,
                _applicationDirectionParam.DirectionIsCw() ? ImageDirectionCw : ImageDirectionCcw);
        }

        /// <summary>
        /// Called from Dispose; it detaches every handler added in SubscribeParameters so the
        /// device-model parameters stop calling into this instance.
        /// </summary>
        private void UnsubscribeParameters()
        {
            _hasMotorParam.UnsubscribeValueChanged(ConfigurationParam_ValueChanged);
            _hasGearBoxParam.UnsubscribeValueChanged(ConfigurationParam_ValueChanged);
            _hasWinchParam.UnsubscribeValueChanged(ConfigurationParam_ValueChanged);
            _circumferenceUnitParam.UnsubscribeValueChanged(WinchUnitParam_ValueChanged);
            _linearCircumferenceUnitParam.UnsubscribeValueChanged(WinchUnitParam_ValueChanged);
            _directionParam.UnsubscribeValueChanged(DirectionParam_ValueChanged);
            _applicationDirectionParam.UnsubscribeValueChanged(ApplicationDirectionParam_ValueChanged);
            if (_circumferenceParam != null) _circumferenceParam.FactorChanged -= CircumferenceParam_FactorChanged;
        }

        /// <summary>
        /// Sets the three chain images and both rotation images from the current parameter states;
        /// after construction the change handlers keep them up to date.
        /// </summary>
        private void InitializeImages()
        {
            UpdateConfigurationImages();
            InitializeDirectionImages();
        }

        private void InitializeDirectionImages()
        {
            CurrentRotationImage =
                Path.Combine(ResourcePath, _directionParam.DirectionIsCw() ? ImageDirectionCw : ImageDirectionCcw);
            EditRotationImage = Path.Combine(ResourcePath,
                _applicationDirectionParam.DirectionIsCw() ? ImageDirectionCw : ImageDirectionCcw);
        }

        /// <summary>
        /// Each image is chosen from its own parameter. The right image comes from the winch state,
        /// with a separate image for the linear winch. The center image comes from the gear state,
        /// and the left image from the encoder parameter checked against
        /// HasMotorParameter.States.WithMotor.
        /// </summary>
        private void UpdateConfigurationImages()
        {
            switch (_hasWinchParam.ActualStateFlag)
            {
                case HasWinchParameter.States.WithWinch:
                    RightImage = Path.Combine(ResourcePath, ImageWinch);
                    break;
                case HasWinchParameter.States.WithLinearWinch:
                    RightImage = Path.Combine(ResourcePath, ImageLinearWinch);
                    break;
                default:
                    RightImage = Path.Combine(ResourcePath, ImageNoWinch);
                    break;
            }

            var withGear = _hasGearBoxParam.IsStateActive(HasGearsParameter.States.WithGears);
            CenterImage = Path.Combine(ResourcePath, withGear ? ImageGearBox : ImageNoGearBox);

            var withEncoder = _hasMotorParam.IsStateActive(HasMotorParameter.States.WithMotor);
            LeftImage = Path.Combine(ResourcePath, withEncoder ? ImageEncoder : ImageNoEncoder);
        }

        /// <summary>
        /// Any change to encoder, gearbox or winch syncs all three combo boxes to their parameters
        /// by matching item titles with ActualStateTitle; if no title matches, the selection
        /// becomes null. Images, the winch section and gearbox visibility are then redone in that
        /// order.
        /// </summary>
        private void ConfigurationParam_ValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            WinchComboBox.SelectedItem = WinchComboBox.Items.FirstOrDefault(x =>
                x.Title.Equals(_hasWinchParam.ActualStateTitle));
            GearBoxComboBox.SelectedItem = GearBoxComboBox.Items.FirstOrDefault(x =>
                x.Title.Equals(_hasGearBoxParam.ActualStateTitle));
            EncoderComboBox.SelectedItem = EncoderComboBox.Items.FirstOrDefault(x =>
                x.Title.Equals(_hasMotorParam.ActualStateTitle));

            UpdateConfigurationImages();
            UpdateWinchDropbox();
            UpdateGearBoxVisibility();
        }

        private void UpdateGearBoxVisibility()
        {
            GearBoxActive = _hasGearBoxParam.IsStateActive(HasGearsParameter.States.WithGears);
        }

        private string GetErrors(string columnName)
        {
            // Only the three input properties are validated, and any other property name clears
            // Error. For example, an out-of-range denominator returns the validator's message
            // here, and CheckAllErrors then counts it in the total.
            switch (columnName)
            {
                case nameof(DenominatorData):
                    Error = _denominatorInputValidator.ValidateInput(_denominatorData);
                    break;

                case nameof(NumeratorData):
                    Error = _numeratorInputValidator.ValidateInput(_numeratorData);
                    break;
                case nameof(WinchCircumferenceData):
                    Error = _winchInputValidator.ValidateInput(_winchCircumferenceData);
                    break;
                default:
                    Error = null;
                    break;
            }

            CheckAllErrors();
            return Error;
        }

        /// <summary>
        /// Revalidates all three inputs regardless of which property was asked for, and appends the
        /// non-empty messages with no separator in the order denominator, numerator, winch.
        /// </summary>
        private void CheckAllErrors()
        {
            var currentErrorCount = 0;
            _errorCollection = string.Empty;

            var denominatorError = _denominatorInputValidator.ValidateInput(_denominatorData);
            var nominatorError = _numeratorInputValidator.ValidateInput(_numeratorData);
            var winchError = _winchInputValidator.ValidateInput(_winchCircumferenceData);
            if (!denominatorError.IsNullOrEmpty())
            {
                currentErrorCount++;
                _errorCollection += denominatorError;
            }

            if (!nominatorError.IsNullOrEmpty())
            {
                currentErrorCount++;
                _errorCollection += nominatorError;
            }
            if (!winchError.IsNullOrEmpty())
            {
                currentErrorCount++;
                _errorCollection += winchError;
            }

            // The event depends on the count alone: going from one failing input to a different
            // single failing input leaves the count at 1 and raises nothing, even though
            // _errorCollection has changed.
            if (currentErrorCount == _currentErrorCount)
                return;

            _currentErrorCount = currentErrorCount;
            InvokeErrorStatusChangedEvent();
        }

    }
}
