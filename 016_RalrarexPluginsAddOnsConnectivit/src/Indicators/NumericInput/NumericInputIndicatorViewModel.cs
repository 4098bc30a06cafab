/*
 * A dashboard tile view model that lets the user edit a numeric process value as text and write it
 * back. The constructor picks a converter, parser and range validator to match the source's value
 * type, and reads an optional unit label. Each user edit to DisplayValue is validated and marked
 * as a pending change. CommitEdit then normalizes the text, converts it and writes it, reporting
 * the outcome through TaskProgressIndicator. CancelEdit, and any change of the source value,
 * replace the text with the current source value and drop pending edits.
 */
using Ralrarex.Common.EventHandling;
using Ralrarex.Common.Logging;
using Ralrarex.Common.Signals;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicator;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.Shared;
using Ralrarex.Visuals.SensorPlugin.UserControls;
using Ralrarex.Visuals.UserControls.ViewModels;
using Ralrarex.Visuals.Utils;
using System;
using System.ComponentModel;
using System.Globalization;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.NumericInput
{
    /// <summary>
    /// The three registered value types match the three branches handled in InitConverter; any
    /// other type makes construction throw.
    /// </summary>
    [Indicator.Indicator(typeof(PdoInt), useBySubstituteValuePdo: true)]
    [Indicator.Indicator(typeof(PdoUInt), useBySubstituteValuePdo: true)]
    [Indicator.Indicator(typeof(PdoFloat), useBySubstituteValuePdo: true)]
    [DisplayName("Numeric input indicator")]
    public class NumericInputIndicatorViewModel : NumericPdoIndicatorViewModelBase, IHaveTaskProgressIndicator, IDataErrorInfo
    {
        private static readonly ILogger ActualLogger = Logger<NumericInputIndicatorViewModel>.Create();
        /// <summary>
        /// True once a user edit has been validated since the text was last loaded from the source;
        /// CommitEdit does nothing while it is false.
        /// </summary>
        private bool _anyChanges;
        private INumericInputConverter _converter;
        private string _displayValue;
        private Func<object, string> _numberToString;
        private Type _numericType;
        private Func<string, object> _stringToNumber;
        /// <summary>
        /// Set only while SetDisplayValueFromSource assigns DisplayValue, so that assignment is not
        /// validated or counted as a user edit.
        /// </summary>
        private bool _updatingFromSource;
        private NumericInputValidator _validator;

        /// <summary>
        /// Initializes a new instance of the class.
        /// </summary>
        /// <param name="parameters">The parameters.</param>
        public NumericInputIndicatorViewModel(IndicatorConstructionParameters parameters)
            : base(parameters)
        {
            // Must run before anything reads DisplayValue, because the conversion delegates and
            // the validator are only assigned here.
            InitConverter(parameters.TileContentSource);

            // Null when the source has no metadata or no unit metadata.
            Unit = (parameters.TileContentSource as IHaveMetaData)?.MetaData.FirstOfType<UnitMetaData>()?.Unit.Abbreviation;

            // ValidateDisplayValue is registered for DisplayValue together with a predicate that
            // is false while _updatingFromSource is set.
            new PropertyChangedDistributor(this)
                .Add(nameof(DisplayValue), () => !_updatingFromSource, ValidateDisplayValue);
        }

        /// <summary>
        /// Gets the task progress indicator.
        /// </summary>
        public TaskProgressIndicatorViewModel TaskProgressIndicator { get; } = new TaskProgressIndicatorViewModel(successStateVisible: true, autoRemoveSuccessAfter: 1000);

        public string DisplayValue
        {
            get => _displayValue;
            set => Set(ref _displayValue, value);
        }

        public string Unit { get; }

        /// <summary>
        /// Every column gets the same single message, so the whole input shows one validation
        /// error.
        /// </summary>
        public string this[string columnName] => Error;
        
        public string Error { get; private set; }

        protected override ILogger Logger => ActualLogger;

        public void CommitEdit()
        {
            if (!_anyChanges)
            {
                return;
            }
            TaskProgressIndicator.State = TaskProgressIndicatorViewModel.StateEnum.InProgress;
            // A non-empty Error means the text failed validation; it is then discarded rather than
            // written.
            if (string.IsNullOrEmpty(Error))
            {
                // Reassigning the normalized text counts as another user edit, so it is validated
                // again before conversion.
                DisplayValue = RectifyNumericString(DisplayValue);
                // Text that the converter cannot parse becomes zero of the target type.
                var ok = TryWriteFunc(_stringToNumber(DisplayValue));
                TaskProgressIndicator.State = ok
                    ? TaskProgressIndicatorViewModel.StateEnum.Success
                    : TaskProgressIndicatorViewModel.StateEnum.Fail;
            }
            else
            {
                CancelEdit();
            }
        }

        public void CancelEdit()
        {
            SetDisplayValueFromSource();
            // Cancelling is shown as a failed commit.
            TaskProgressIndicator.State = TaskProgressIndicatorViewModel.StateEnum.Fail;
        }

        protected override void OnSourceValueChanged(bool valueChanged)
        {
            // Only real value changes reload the text, and reloading overwrites whatever the user
            // is typing.
            if (!valueChanged)
            {
                return;
            }
            SetDisplayValueFromSource();
        }

        private void ValidateDisplayValue()
        {
            Error = _validator.ValidateInput(DisplayValue);
            _anyChanges = true;
        }

        private void SetDisplayValueFromSource()
        {
            _updatingFromSource = true;
            DisplayValue = _numberToString(Content);
            Error = null;
            _anyChanges = false;
            _updatingFromSource = false;
        }

        private string RectifyNumericString(string stringValue)
        {
            // Text that does not parse as the numeric type is returned unchanged.
            if (_updatingFromSource || !CultureUtils.TryParseNumber(stringValue, _numericType, out var number))
            {
                return stringValue;
            }

            return CultureUtils.ToNumberString(number, null, 15);
        }
        
        private void InitConverter(ITileContentSource source)
        {
            var rangeSignal = (source as IHaveMetaData)?.MetaData.FirstOfType<RangeMetaData>()?.Range;
            
            // Reads _converter when it is called, not when the lambda is created, so the field may
            // be assigned further down in this method. It returns null when the value cannot be
            // formatted.
            _numberToString = value =>
            {
                if (!_converter.TryValueToString(value, out var stringValue))
                {
                    return null;
                }
                return stringValue;
            };
            
            if (source.ValueType == typeof(PdoInt))
            {
                _numericType = typeof(long);
                _converter = new NumericInputConverter();
                _stringToNumber = stringValue => _converter.TryStringToValue(stringValue, out long number) ? number : 0L;
                // With range metadata the validator uses its Min and Max; without it, the whole
                // long range converted to double, and integer input is required.
                _validator = rangeSignal != null
                    ? new NumericInputValidator()
                    {
                        MinValue = Convert.ToDouble(rangeSignal.Min),
                        MaxValue = Convert.ToDouble(rangeSignal.Max),
                        InputShouldBeAnInteger = true
                    }
                    : new NumericInputValidator()
                    {
                        MinValue = (double)long.MinValue,
                        MaxValue = (double)long.MaxValue,
                        InputShouldBeAnInteger = true
                    };
            }
            else if (source.ValueType == typeof(PdoUInt))
            {
                _numericType = typeof(ulong);
                _converter = new NumericInputConverter();
                _stringToNumber = stringValue => _converter.TryStringToValue(stringValue, out ulong number) ? (ulong)number : 0UL;
                _validator = rangeSignal != null
                    ? new NumericInputValidator()
                    {
                        MinValue = Convert.ToDouble(rangeSignal.Min),
                        MaxValue = Convert.ToDouble(rangeSignal.Max),
                        InputShouldBeAnInteger = true
                    }
                    : new NumericInputValidator()
                    {
                        MinValue = (double)ulong.MinValue,
                        MaxValue = (double)ulong.MaxValue,
                        InputShouldBeAnInteger = true
                    };
            }
            else if (source.ValueType == typeof(PdoFloat))
            {
                _numericType = typeof(double);
                _converter = new NumericInputConverter(NumberFormat.Conditional);
                _stringToNumber = stringValue => _converter.TryStringToValue(stringValue, out double number) ? number : 0D;
                // Floating-point input has no integer requirement, and without range metadata it
                // accepts any finite double.
                _validator = rangeSignal != null
                    ? new NumericInputValidator()
                    {
                        MinValue = Convert.ToDouble(rangeSignal.Min),
                        MaxValue = Convert.ToDouble(rangeSignal.Max)
                    }
                    : new NumericInputValidator()
                    {
                        MinValue = double.MinValue,
                        MaxValue = double.MaxValue
                    };
            }
            else
            {
                // Unsupported types make the constructor fail.
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Value type {0} is not supported", source.ValueType));
            }
        }
    }
}
