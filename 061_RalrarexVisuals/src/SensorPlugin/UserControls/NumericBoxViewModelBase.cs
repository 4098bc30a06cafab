/*
 * Binds a text box to a numeric parameter: the text shows the parameter's ScaledValue formatted by
 * a NumericInputConverter, and WriteParameterValue parses the text back and writes it. The
 * constructor subscribes to the parameter's factor, unit, limiter, offset and number-format
 * events, picks a validator and shows the current value; Dispose unsubscribes. Limiter changes are
 * pushed into the existing validator's range and limiter list, and the text is revalidated. Format
 * changes update both converter and validator before redisplay. Subclasses supply the single-range
 * validator and may change the integer rule and the display and write logic.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Events;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.SensorPlugin.UserControls.Validator;
using Ralrarex.Visuals.Utils;
using System;

namespace Ralrarex.Visuals.SensorPlugin.UserControls
{
    public abstract class NumericBoxViewModelBase : ValueBoxViewModelBase<INumericParameter>
    {
        protected NumericBoxViewModelBase(INumericParameter parameter)
            : base(parameter)
        {
            SubscribeToPropertyChangedEvents();

            // Created with the format the parameter has now; later changes arrive through
            // Parameter_NumberFormatChanged.
            InputConverter = new NumericInputConverter(Parameter.NumberFormat);
            // A multi-limiter parameter gets a validator over its list of ranges; only otherwise
            // is the subclass asked for a validator.
            if (Parameter.Limiter is NumericMultiLimiter mapList)
            {
                InputValidator = new NumericInputValidator(mapList, ParameterProvidesOnlyIntegers);
            }
            else
            {
                InputValidator = GetLimiterFromParameter();
            }

            // UpdateDisplayedValue is virtual and runs here before any derived constructor body,
            // so an override sees derived fields still unset.
            UpdateDisplayedValue();
        }


        protected virtual bool ParameterProvidesOnlyIntegers
        {
            get
            {
                var iLongParameter = Parameter as ILongParameter;
                // Only an ILongParameter with Integer number format counts as integer-only; every
                // other parameter allows decimals.
                return iLongParameter is not null && iLongParameter.NumberFormat == NumberFormat.Integer;
            }
        }

        public override void Dispose()
        {
            UnsubscribeFromPropertyChangedEvents();
            base.Dispose();
        }

        protected abstract IInputValidator GetLimiterFromParameter();

        public override void UpdateDisplayedValue()
        {
            // If the value cannot be formatted, the current text is left as it is.
            if (!InputConverter.TryValueToString(Parameter.ScaledValue, out var parameterValueString))
            {
                return;
            }

            var currentValueString = GetText();
            // The first fill, with no text yet, passes false to SetText. Later updates use
            // SetText's default and only happen when the formatted value differs, so showing the
            // same text again is avoided.
            if (currentValueString == null)
            {
                SetText(parameterValueString, false);
                return;
            }
            if (!currentValueString!.Equals(parameterValueString))
            {
                SetText(parameterValueString);
            }
        }

        protected override void WriteParameterValue()
        {
            // Text the converter cannot parse leaves the parameter unchanged.
            if (TryConvertToValue(GetText()!, out var value))
            {
                Parameter.ScaledValue = value;
            }
        }

        private void SubscribeToPropertyChangedEvents()
        {
            Parameter.FactorChanged += Parameter_FactorChanged;
            Parameter.UnitChanged += Parameter_UnitChanged;
            Parameter.LimiterChanged += Parameter_LimiterChanged;
            Parameter.OffsetChanged += Parameter_OffsetChanged;
            Parameter.NumberFormatChanged += Parameter_NumberFormatChanged;
        }

        private void UnsubscribeFromPropertyChangedEvents()
        {
            // Must remove exactly the handlers added above; otherwise the parameter's events keep
            // referencing this view model.
            Parameter.FactorChanged -= Parameter_FactorChanged;
            Parameter.UnitChanged -= Parameter_UnitChanged;
            Parameter.LimiterChanged -= Parameter_LimiterChanged;
            Parameter.OffsetChanged -= Parameter_OffsetChanged;
            Parameter.NumberFormatChanged -= Parameter_NumberFormatChanged;
        }

        private void Parameter_UnitChanged(object sender, UnitChangedEventArgs e)
        {
            Unit = e.Unit;
        }

        private void Parameter_NumberFormatChanged(object? sender, NumberFormatChangedEventArgs e)
        {
            // The converter and the validator's integer rule are updated before redisplay, so the
            // new text uses the new format.
            InputConverter.SetNumberFormat(Parameter.NumberFormat);
            if (InputValidator is NumericInputValidator inputValidator)
            {
                inputValidator.InputShouldBeAnInteger = ParameterProvidesOnlyIntegers;
            }

            UpdateDisplayedValue();
        }
        /// <summary>
        /// Factor and offset changes only reformat ScaledValue; the validator is not touched.
        /// </summary>
        private void Parameter_FactorChanged(object? sender, FactorChangedEventArgs e)
        {
            UpdateDisplayedValue();
        }

        private void Parameter_LimiterChanged(object sender, LimiterChangedEventArgs e)
        {
            // Both the limiter list and the plain Min/Max range are refreshed on the existing
            // validator.
            UpdateNumericMultiLimiter(e.Limiter);
            UpdateRange(e.Limiter.Min, e.Limiter.Max);
        }

        private void UpdateNumericMultiLimiter(INumericLimiter limiter)
        {
            // Only a NumericInputValidator is updated; any other validator keeps its limits. A
            // limiter that is not a multi-limiter clears the list.
            if (InputValidator is not NumericInputValidator inputValidator)
            {
                return;
            }
            if (limiter is NumericMultiLimiter mapList)
            {
                inputValidator.LimiterList = mapList.LimiterList;
            }
            else
            {
                inputValidator.LimiterList = null;
            }
        }

        private void Parameter_OffsetChanged(object sender, OffsetChangedEventArgs e)
        {
            UpdateDisplayedValue();
        }

        private void UpdateRange(double minValue, double maxValue)
        {
            if (InputValidator is NumericInputValidator inputValidator)
            {
                inputValidator.MinValue = minValue;
                inputValidator.MaxValue = maxValue;
            }

            // The displayed text is revalidated even when the validator was not updated.
            ValidateDisplayedText();
        }

        protected bool TryConvertToValue(string inputText, out double value)
        {
            // value is 0 whenever false is returned, including when the converter is not an
            // INumericInputConverter.
            value = 0.0;
            if (InputConverter is INumericInputConverter numericInputConverter &&
                numericInputConverter.TryStringToValue(inputText!, out double doubleValue))
            {
                value = doubleValue;
                return true;
            }

            return false;
        }
    }
}
