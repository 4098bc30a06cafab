/*
 * Backs a numeric text box that divides the entered number by a display factor to get
 * InternalValue, and shows InternalValue times that factor again. It also keeps several such boxes
 * showing the same InternalValue. Typed text goes through the Text setter, which validates it,
 * recalculates InternalValue and reformats it. Each change raises PropertyChanged, and linked
 * boxes react by copying the sender's InternalValue. While a box refreshes, it sets _pauseSync on
 * the boxes it links to, so their echo of its own change is ignored. The parameter is read at
 * construction, written only by WriteToParameter, and followed only after SetParameterListener is
 * called.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors.DisplayFormat;
using Ralrarex.Visuals.Utils;
using Caliburn.Micro;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Ralrarex.Visuals.SensorPlugin.UserControls.Validator;

namespace Ralrarex.Visuals.SensorPlugin.UserControls
{
    public class ManualSyncLinkedTextBoxViewModel : Screen, IDeviceDocComponent, IDisposable, IDataErrorInfo
    {
        private readonly IDisplayFormatHandler<float?> _displayFormatHandler;
        private readonly INumericParameter? _parameter;
        /// <summary>
        /// Boxes whose PropertyChanged this box handles; the same list is used to pause and unpause
        /// them. Linking the same box twice adds it twice, so its handler then runs twice.
        /// </summary>
        private readonly List<ManualSyncLinkedTextBoxViewModel> _linkedVms = new();
        /// <summary>
        /// Set by UpdateFactor while it refreshes the text; UpdateInternalValue consumes it to skip
        /// one recalculation of InternalValue, and UpdateFactor clears it afterwards if it was not
        /// consumed.
        /// </summary>
        private bool _factorUpdated;
        protected NumericInputValidator? _inputValidator;
        /// <summary>
        /// When true, PropertyChanged from linked boxes is ignored; another box sets it while that
        /// box is pushing an update.
        /// </summary>
        private bool _pauseSync;
        /// <summary>
        /// True only while UpdateDisplayedText writes Text. The setter then reformats without
        /// parsing the text back into InternalValue, which would otherwise replace the exact value
        /// with the rounded displayed number.
        /// </summary>
        private bool _textFromInternalValue;
        protected float _additionalLimitFactor = 1;
        protected float _factor = 1;
        private string? _text;
        private string? _unit;
        private bool _isEnabled = true;

        public ManualSyncLinkedTextBoxViewModel(INumericParameter? parameter, IDisplayFormatHandler<float?>? displayFormatHandler = null)
        {
            if (parameter is null)
            {
                return; //Needed for the design time compiler
            }

            _displayFormatHandler = displayFormatHandler ?? new FloatDecDisplayFormatHandler(2);

            _parameter = parameter;
            _inputValidator = new NumericInputValidator(_parameter.Limiter);
            // Loads InternalValue and the first Text; the parameter's change event is not
            // subscribed here.
            ReadFromParameter();
        }

        /// <summary>
        /// Value on hosted parameter item with plugin unique sensor values.
        /// </summary>
        public float InternalValue { get; private set; }

        /// <summary>
        /// IsEnabled 
        /// </summary>
        public bool IsEnabled 
        { 
            get => _isEnabled;
            set => Set(ref _isEnabled, value);
        }

        public string? Text
        {
            get => _text;
            set
            {
                // Culture-sensitive comparison; setting the same text again does not reparse,
                // notify or raise ValueChanged.
                if (value == null || value.Equals(_text, StringComparison.CurrentCulture))
                {
                    return; // Invalid or no change
                }

                string? text;
                // Valid means the last character is a digit and the validator reports no error.
                // Example with factor 1000: typing 2 sets InternalValue to 0.002, and the text is
                // redrawn from 0.002 times 1000.
                if (InputValid(value)) // digit
                {
                    if (!_textFromInternalValue)
                    {
                        UpdateInternalValue(value);
                    }
                    text = _displayFormatHandler.FormatForDisplay(InternalValue * _factor);
                }
                else if (value.Length > 0 && char.IsDigit(value[value.Length - 1])) // decimal separator with one digit should be allowed
                {
                    text = _displayFormatHandler.FormatForDisplay(_displayFormatHandler.ParseFromDisplay(value));
                    text = text.IsNullOrEmpty() ? value : text;
                }
                else //invalid culture string
                {
                    text = value;
                }

                // Set notifies only when the text actually differs; that PropertyChanged is what
                // linked boxes react to.
                Set(ref _text, text);

                // Raised after every set that was not ignored above, including rejected input and
                // sets where the stored text did not change.
                InvokeValueChangedEvent();
            }
        }

        public string? Unit
        {
            get => _unit;
            set => Set(ref _unit, value);
        }

        /// <summary>
        /// IDataErrorInfo entry point; evaluating it also stores the result in Error, which
        /// UpdateDisplayedText checks.
        /// </summary>
        public string? this[string columnName] => GetErrors(columnName);

        public string? Error { get; private set; }


        /// <summary>
        /// Detaches this box from the parameter and from every box it listens to; handlers that
        /// other boxes attached to this one are removed by their own Dispose.
        /// </summary>
        public virtual void Dispose()
        {
            _parameter?.UnsubscribeValueChanged(Parameter_ValueChanged);

            foreach (var viewModel in _linkedVms.Where(viewModel => viewModel is not null))
            {
                viewModel.PropertyChanged -= LinkBox_PropertyChanged;
            }
        }

        /// <summary>
        /// Must be called after construction for the text to follow later parameter changes;
        /// Dispose undoes it.
        /// </summary>
        public void SetParameterListener()
        {
            _parameter?.SubscribeValueChanged(Parameter_ValueChanged);
        }

        /// <summary>
        /// Two-way link: this box listens to linkBox and linkBox listens to this box, so a change
        /// on either side reaches the other.
        /// </summary>
        public void CoLinkWithTextBox(ManualSyncLinkedTextBoxViewModel linkBox)
        {
            if (linkBox is null)
            {
                return;
            }

            linkBox.PropertyChanged += LinkBox_PropertyChanged;
            _linkedVms.Add(linkBox);
            linkBox.LinkWithTextBox(this);
        }

        /// <summary>
        /// One-way link: only this box follows linkBox.
        /// </summary>
        public void LinkWithTextBox(ManualSyncLinkedTextBoxViewModel linkBox)
        {
            if (linkBox is null)
            {
                return;
            }

            linkBox.PropertyChanged += LinkBox_PropertyChanged;
            _linkedVms.Add(linkBox);
        }

        public void WriteToParameter()
        {
            // InternalValue is already in parameter units, so no factor is applied here.
            _parameter.ScaledValue = InternalValue;
        }

        public void ReadFromParameter()
        {
            // The text is refreshed only when no validation error is stored.
            InternalValue = (float)_parameter.ScaledValue;

            UpdateDisplayedText();
        }

        /// <summary>
        /// Changes only how InternalValue is shown and validated; InternalValue itself stays.
        /// Example: InternalValue 0.5 with new factor 100 is redisplayed as 50, and limits 0..1
        /// become 0..100. NaN is ignored.
        /// </summary>
        public void UpdateFactor(float newFactor)
        {
            if (float.IsNaN(newFactor))
            {
                return;
            }

            _factor = newFactor;
            _factorUpdated = true;

            UpdatedValidator();
            
            // Linked boxes are paused because InternalValue did not change, so they need not
            // resync from this box's text notification.
            PauseAllLinkedViewModels();
            UpdateDisplayedText();
            UnPauseAllLinkedViewModels();

            // Clears the flag if no parse consumed it during the refresh, so the next typed value
            // updates InternalValue normally.
            if (_factorUpdated)
            {
                _factorUpdated = false;
            }
        }

        /// <summary>
        /// Only stored; it takes effect the next time UpdateFactor rebuilds the validator.
        /// </summary>
        public void UpdateAdditionalLimiterCalculationFactor(float additionalLimitFactor)
        {
            _additionalLimitFactor = additionalLimitFactor;
        }

        /// <summary>
        /// Updated the changed limit.
        /// </summary>
        protected virtual void UpdatedValidator()
        {
            INumericLimiter limiter;
            // Limits are scaled by the factor times the additional factor and rounded to two
            // decimals. A negative factor reverses their order, so they are swapped. Example:
            // limits 0..10 with factor -2 give 0 and -20, stored as -20..0.
            float limitFactor = _factor * _additionalLimitFactor;
            if (_inputValidator!.HasMultiLimiter)
            {
                var limiterList = new List<NumericLimiter>();
                // The multi-limiter path needs the parameter's limiter to be a
                // NumericMultiLimiter; otherwise the previous validator is kept unchanged.
                if (_parameter!.Limiter is not NumericMultiLimiter tmpLimiter)
                {
                    return;
                }

                foreach (var entry in tmpLimiter.LimiterList)
                {
                    var min = Math.Round(entry.Min * limitFactor, 2);
                    var max = Math.Round(entry.Max * limitFactor, 2);

                    NumericLimiter numericLimiter;
                    if (min < max)
                    {
                        numericLimiter = new NumericLimiter(min, max);
                    }
                    else
                    {
                        numericLimiter = new NumericLimiter(max, min);
                    }

                    limiterList.Add(numericLimiter);
                }

                limiter = new NumericMultiLimiter(limiterList);
            }
            else
            {
                var min = Math.Round(_parameter!.Limiter.Min * limitFactor, 2);
                var max = Math.Round(_parameter.Limiter.Max * limitFactor, 2);
                if (min < max)
                {
                    limiter = new NumericLimiter(min, max);
                }
                else
                {
                    limiter = new NumericLimiter(max, min);
                }
            }

            // The new validator is used from the next validation on; the stored Error is not
            // recomputed here.
            _inputValidator = new NumericInputValidator(limiter);
        }


        /// <summary>
        /// Set the text through the sync functionality of another viewmodel.
        /// </summary>
        /// <param name="textFromSync"></param>
        private void SetTextThroughSync(float textFromSync)
        {
            // Pausing the linked boxes, which include the sender when linked both ways, stops the
            // Text notification below from bouncing back to them.
            PauseAllLinkedViewModels();
            InternalValue = textFromSync;
            UpdateDisplayedText();
            UnPauseAllLinkedViewModels();
        }

        /// <summary>
        /// Update the internal value based on the text.
        /// </summary>
        /// <param name="value">Should be a valid number.</param>
        /// <exception cref="InvalidOperationException"></exception>
        private void UpdateInternalValue(string value)
        {
            // Converts display units back to parameter units by dividing by the factor. Example:
            // input 150 with factor 100 stores 1.5. Unparsable text leaves InternalValue
            // unchanged.
            var input = _displayFormatHandler.ParseFromDisplay(value);
            if (input == null)
            {
                return;
            }

            // Division by a zero factor is avoided. Any nonzero entry is forced back to 0 by
            // setting Text again, which re-enters the setter, and InternalValue keeps its value.
            if (_factor == 0)
            {
                if (input == 0)
                {
                    return;
                }
                Text = "0";

                return;
            }

            if (_factorUpdated)
            {
                _factorUpdated = false;

                return;
            }

            // The null-forgiving cast is reached only after the null check above.
            InternalValue = (float)(input / _factor)!;
        }

        /// <summary>
        /// The synchronization event from a linked viewmodel.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LinkBox_PropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            if (_pauseSync)
            {
                return;
            }

            var viewModel = sender as ManualSyncLinkedTextBoxViewModel;
            if (viewModel == null)
            {
                return;
            }

            // Any property change on the sender, not only Text, copies its InternalValue here, so
            // linked boxes share one InternalValue and differ only by their factor.
            SetTextThroughSync(viewModel.InternalValue);
        }

        private void UpdateDisplayedText()
        {
            // While the user's text has a validation error, internal updates do not overwrite it.
            if (Error.IsNullOrEmpty())
            {
                _textFromInternalValue = true;
                // The finally block clears the flag even if formatting or a PropertyChanged or
                // ValueChanged handler throws.
                try
                {
                    Text = _displayFormatHandler.FormatForDisplay(InternalValue * _factor);
                }
                finally
                {
                    _textFromInternalValue = false;
                }
            }
        }

        /// <summary>
        /// Update the the text based on the value that was changed on the parameter.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Parameter_ValueChanged(object? sender, ValueChangedEventArgs<object?> e)
        {
            // This is not routed through UpdateDisplayedText, so the setter parses the text back
            // and divides by the factor. Example: ScaledValue 3 with factor 2 shows 6 and sets
            // InternalValue to 3. It also replaces text that currently has an error.
            Text = _displayFormatHandler.FormatForDisplay((float)_parameter.ScaledValue * _factor);
        }

        private string? GetErrors(string columnName)
        {
            // A disabled box reports and stores no error, which also lets UpdateDisplayedText
            // refresh it.
            if (!IsEnabled)
            {
                Error = null;
                return Error;
            }

            // Querying any other column clears Error.
            if (columnName.Equals(nameof(Text), StringComparison.CurrentCulture))
            {
                Error = _inputValidator?.ValidateInput(Text!.ToString(System.Globalization.CultureInfo.CurrentCulture));

                return Error;
            }

            Error = null;
            return Error;
        }

        private bool InputValid(string value)
        {
            // Requiring a trailing digit rejects partial entries such as 1. or - before the
            // validator sees them.
            if (value.Length == 0 || !char.IsDigit(value[value.Length - 1]))
            {
                return false;
            }

            return _inputValidator!.ValidateInput(value).IsNullOrEmpty();
        }

        /// <summary>
        /// Pauses this box's partners, not this box itself.
        /// </summary>
        private void PauseAllLinkedViewModels()
        {
            foreach (var viewModel in _linkedVms)
            {
                viewModel.PauseSyncForText();
            }
        }

        private void UnPauseAllLinkedViewModels()
        {
            foreach (var viewModel in _linkedVms)
            {
                viewModel.UnPauseSyncForText();
            }
        }

        private void PauseSyncForText()
        {
            _pauseSync = true;
        }

        private void UnPauseSyncForText()
        {
            _pauseSync = false;
        }

        /// <summary>
        /// Carries the current Text after each Text assignment that was not ignored.
        /// </summary>
        public event EventHandler<ValueChangedEventArgs<object>>? ValueChanged;

        #region invoking myEvent

        private void InvokeValueChangedEvent()
        {
            ValueChanged?.Invoke(this, new ValueChangedEventArgs<object>(Text));
        }

        #endregion
    }
}
