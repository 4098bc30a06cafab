/*
 * Holds the Y-axis range as code-set and user-set limit pairs and drives a minimum and a maximum
 * edit box from the active pair. The user pair counts only once both of its values are set;
 * setting one user limit fills the other from the code value, and clearing either falls back to
 * the code pair. Whenever a limit is applied, the opposite editor's validator bound becomes that
 * limit plus or minus the minimum range width, and the opposite editor's input is applied again.
 * Code limits are stored even while a user range hides them, so a reset can restore them.
 */
using System;

using Ralrarex.Common.Utils;
using Ralrarex.Common.ViewModels.ItemBindableBase;
using Ralrarex.Visuals.SensorPlugin.UserControls;
using Ralrarex.Visuals.SensorPlugin.UserControls.Validator;
using Ralrarex.Visuals.UserControls.ViewModels;

namespace Ralrarex.Visuals.ChartArea.Components
{
    public class YAxisSettingsViewModel : ItemBindableBase
    {
        /// <summary>
        /// max display value is 0.999999k (0.000001MΩ)
        /// for cases when value&lt;1 -to f7 
        /// for cases when value&gt;=1 -to g
        /// </summary>
        private const int MaxValueStringLength = 9;
        /// <summary>
        /// Maps a limit to the smallest allowed gap between minimum and maximum; when no function
        /// is passed it returns 0, so each editor's bound equals the other limit exactly.
        /// </summary>
        private readonly Func<double, double> _getMinRangeWidthFunc;
        /// <summary>
        /// One converter is shared by both editors, so both format values with the same number
        /// format function and the same nine-character limit.
        /// </summary>
        private readonly NumericInputConverter _inputConverter;
        private readonly MaxInputValidator _maxInputValidator;
        private readonly MinInputValidator _minInputValidator;
        private bool _autoScaleYIsActive;
        private double _configuredMaximumByCode = double.MaxValue;
        private double? _configuredMaximumByUser;
        private double _configuredMinimumByCode = double.MinValue;
        private double? _configuredMinimumByUser;
        private bool _isVisible;
        private EditBoxViewModel _maxVm;
        private EditBoxViewModel _minVm;
        private bool _reversed;
        /// <summary>
        /// YAxisSettingsViewModel
        /// </summary>
        /// <param name="initialMinimumByCode">initial Axis Minimum configured by code</param>
        /// <param name="initialMaximumByCode">initial Axis Maximum configured by code</param>
        /// <param name="initialMinimumByUser">initial Axis Minimum configured by User</param>
        /// <param name="initialMaximumByUser">initial Axis Maximum configured by User</param>
        public YAxisSettingsViewModel(
            double initialMinimumByCode,
            double initialMaximumByCode,
            double? initialMinimumByUser,
            double? initialMaximumByUser,
            Func<NumberFormat> getNumberFormatFunc,
            Func<double, double>? getMinRangeWidthFunc = null)
        {
            _getMinRangeWidthFunc = getMinRangeWidthFunc ?? (_ => 0);
            _minInputValidator = new MinInputValidator(double.MinValue);
            _maxInputValidator = new MaxInputValidator(double.MaxValue);
            _inputConverter = new NumericInputConverter(getNumberFormatFunc, MaxValueStringLength);
            MinVm = new EditBoxViewModel
            {
                InputValidator = _minInputValidator,
                InputConverter = _inputConverter,
                InputConfirmationCallback = SetMinimumFromUi,
                EditingMode = EditBoxViewModel.EditingModes.Always,
                Tooltip = EnumUtils.GetTooltip(NumberFormat.GeneralWithoutScientific)
            };
            MaxVm = new EditBoxViewModel
            {
                InputValidator = _maxInputValidator,
                InputConverter = _inputConverter,
                InputConfirmationCallback = SetMaximumFromUi,
                EditingMode = EditBoxViewModel.EditingModes.Always,
                Tooltip = EnumUtils.GetTooltip(NumberFormat.GeneralWithoutScientific)
            };
            // Runs last because the code setters write text into MinVm and MaxVm, which must exist
            // by then.
            SetInitialValues(initialMinimumByCode, initialMaximumByCode, initialMinimumByUser, initialMaximumByUser);
        }

        public EditBoxViewModel MinVm
        {
            get => _minVm;
            private set => Set(ref _minVm, value);
        }

        public EditBoxViewModel MaxVm
        {
            get => _maxVm;
            private set => Set(ref _maxVm, value);
        }
        /// <summary>
        /// yAxisMaximum used for chart initial settings Exactly - it is not reverted it is double.MaxValue when it was not configured
        /// </summary>
        public double ActiveConfiguredMaximum => ConfiguredMaximumByUser ?? _configuredMaximumByCode;
        /// <summary>
        /// yAxisMinimum used for chart initial settings Exactly - it is not reverted it is double.MinValue when it was not configured
        /// </summary>
        public double ActiveConfiguredMinimum => ConfiguredMinimumByUser ?? _configuredMinimumByCode;
        public bool AxisYRangeWasModifiedByUser => ConfiguredMinimumByUser.HasValue && ConfiguredMaximumByUser.HasValue;
        public double? ConfiguredMinimumByUser
        {
            get => _configuredMinimumByUser;
            set
            {
                // The bound and editor text move only when Set reports a change and the value is
                // non-null, so clearing to null leaves the maximum editor's lower bound where it
                // was. Example: with a width function returning 0.5 for 10, a user minimum of 10
                // sets the maximum editor's MinValue to 10.5.
                if (Set(ref _configuredMinimumByUser, value) && value is not null)
                {
                    _maxInputValidator.MinValue = value.Value + _getMinRangeWidthFunc(value.Value);
                    if (_inputConverter.TryValueToString(value, out var valueString))
                    {
                        MinVm.SetText(valueString);
                    }

                    MaxVm.TryApplyInput();
                }
                // Raised on every assignment, changed or not, since either user limit can switch
                // whether the user range is in effect.
                NotifyOfPropertyChange(nameof(AxisYRangeWasModifiedByUser));
            }
        }

        public double? ConfiguredMaximumByUser
        {
            get => _configuredMaximumByUser;
            set
            {
                if (Set(ref _configuredMaximumByUser, value) && value is not null)
                {
                    _minInputValidator.MaxValue = value.Value - _getMinRangeWidthFunc(value.Value);
                    if (_inputConverter.TryValueToString(value, out var valueString))
                    {
                        MaxVm.SetText(valueString);
                    }

                    // Applies the minimum editor's current input again now that its upper bound
                    // has moved to the new maximum minus the range width.
                    MinVm.TryApplyInput();
                }
                NotifyOfPropertyChange(nameof(AxisYRangeWasModifiedByUser));
            }
        }

        public bool IsVisible
        {
            get => _isVisible;
            set => Set(ref _isVisible, value);
        }

        public bool IsMinMaxEnabled => _autoScaleYIsActive == false;

        public bool AutoScaleYIsActive
        {
            get => _autoScaleYIsActive;
            set
            {
                // IsMinMaxEnabled is derived from this flag, so its change notice must be raised
                // here as well.
                Set(ref _autoScaleYIsActive, value);
                NotifyOfPropertyChange(nameof(IsMinMaxEnabled));
            }
        }

        public bool Reversed
        {
            get => _reversed;
            set => Set(ref _reversed, value);
        }

        /// <summary>
        /// Each editor is disposed before its property is cleared, and the base disposal runs last.
        /// </summary>
        public override void Dispose()
        {
            MinVm.Dispose();
            MinVm = null!;
            MaxVm.Dispose();
            MaxVm = null!;
            base.Dispose();
        }

        public void SetMinimumByCode(double value)
        {
            _configuredMinimumByCode = value;
            // The code value is stored before this check so a later reset can restore it, but
            // while both user limits are set the editors and bounds are left untouched.
            if (AxisYRangeWasModifiedByUser)
            {
                // ignore setting
                return;
            }

            _maxInputValidator.MinValue = value + _getMinRangeWidthFunc(value);
            if (_inputConverter.TryValueToString(value, out var valueString))
            {
                MinVm.SetText(valueString);
            }

            MaxVm.TryApplyInput();
        }

        public void SetMaximumByCode(double value)
        {
            _configuredMaximumByCode = value;
            if (AxisYRangeWasModifiedByUser)
            {
                // ignore setting
                return;
            }

            // Mirrors SetMinimumByCode: the minimum editor's upper bound becomes this maximum
            // minus the range width computed for it.
            _minInputValidator.MaxValue = value - _getMinRangeWidthFunc(value);
            if (_inputConverter.TryValueToString(value, out var valueString))
            {
                MaxVm.SetText(valueString);
            }

            MinVm.TryApplyInput();
        }

        /// <summary>
        /// Clearing the minimum first ends the user range, so its ResetToRangeByCode writes both
        /// code limits to the editors; clearing the maximum then repeats that.
        /// </summary>
        public void OnResetRangePressed()
        {
            SetMinimumByUser(null);
            SetMaximumByUser(null);
        }

        /// <summary>
        /// Setting a value while the maximum has no user value copies the code maximum into it,
        /// which turns on the user range. Example: a user minimum of 5 with code maximum 100 gives
        /// the user range 5 to 100, and a later SetMaximumByCode(200) is stored but not shown.
        /// </summary>
        public void SetMinimumByUser(double? value)
        {
            ConfiguredMinimumByUser = value;
            if (ConfiguredMinimumByUser is null)
            {
                ResetToRangeByCode();
                return;
            }

            if (ConfiguredMaximumByUser is null)
            {
                ConfiguredMaximumByUser = _configuredMaximumByCode;
            }
        }

        public void SetMaximumByUser(double? value)
        {
            ConfiguredMaximumByUser = value;
            if (ConfiguredMaximumByUser is null)
            {
                ResetToRangeByCode();
                return;
            }

            if (ConfiguredMinimumByUser is null)
            {
                ConfiguredMinimumByUser = _configuredMinimumByCode;
            }
        }

        private void SetInitialValues(double initialMinimumByCode, double initialMaximumByCode, double? initialMinimumByUser,
            double? initialMaximumByUser)
        {
            SetMinimumByCode(initialMinimumByCode);
            SetMaximumByCode(initialMaximumByCode);
            // A one-sided initial user limit is dropped, so the axis starts from the code range
            // unless both user limits are given.
            if (initialMinimumByUser.HasValue && initialMaximumByUser.HasValue)
            {
                SetMinimumByUser(initialMinimumByUser);
                SetMaximumByUser(initialMaximumByUser);
            }
        }

        private void ResetToRangeByCode()
        {
            SetMinimumByCode(_configuredMinimumByCode);
            SetMaximumByCode(_configuredMaximumByCode);
        }

        private void SetMinimumFromUi(string value)
        {
            // Text that fails to parse is ignored and leaves all limits unchanged.
            if (value.TryParseNumber(out double parsedValue))
            {
                SetMinimumByUser(parsedValue);
            }
        }

        private void SetMaximumFromUi(string value)
        {
            if (value.TryParseNumber(out double parsedValue))
            {
                SetMaximumByUser(parsedValue);
            }
        }
    }
}
