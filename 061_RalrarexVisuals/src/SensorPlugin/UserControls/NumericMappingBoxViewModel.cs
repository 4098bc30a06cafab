/*
 * Numeric box for parameters that map between stored values and displayed numbers: the text shows
 * the mapped display value, and typed text is mapped back before it is written. If the parameter
 * has UI limits differing from its sensor limits and no multi-limiter, those UI limits drive the
 * validator, and their change event rebuilds the validator and redraws the text. Mapped boxes
 * never require integer input.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Visuals.SensorPlugin.UserControls.Validator;
using Ralrarex.Visuals.Utils;
using System;
using System.Globalization;

namespace Ralrarex.Visuals.SensorPlugin.UserControls
{
    public class NumericMappingBoxViewModel : NumericBoxViewModelBase
    {
        /// <summary>
        /// Stays null when the parameter does not implement the mapping interface. It is also still
        /// null during the base constructor's first UpdateDisplayedValue, so that first pass keeps
        /// the current text.
        /// </summary>
        private readonly IHaveDisplayMappingFunction? _displayMappingFunctions;

        public NumericMappingBoxViewModel(INumericParameter parameter)
            : base(parameter)
        {
            if (parameter is IHaveDisplayMappingFunction mappedParameter)
            {
                _displayMappingFunctions = mappedParameter;
            }
        }

        protected override bool ParameterProvidesOnlyIntegers
        {
            get
            {
                return false;
            }
        }

        public override void Dispose()
        {
            // Removes the UiLimiterChanged handler that GetLimiterFromParameter adds.
            if (Parameter is IHaveSensorLimitsThatDifferFromUi parameterWithUiLimiters)
            {
                parameterWithUiLimiters.UiLimiterChanged -= UiLimiterParameter_UiLimiterChanged;
            }

            base.Dispose();
        }

        public override void UpdateDisplayedValue()
        {
            // The formatted ScaledValue is only the comparison target; the text shown is the
            // mapped display value.
            if (!InputConverter.TryValueToString(Parameter.ScaledValue, out var parameterValueString))
            {
                return;
            }

            var displayedValueString = GetMappedValueForDisplay();
            if (displayedValueString == null)
            {
                // Reached only when there is no mapped value and no current text; false is passed
                // as the base does for a first fill.
                SetText(GetText(), false);
                return;
            }
            // Example: if ScaledValue formats as 3 and the mapping gives 30, the box shows 30.
            if (!displayedValueString.Equals(parameterValueString))
            {
                //Parameter should be update, otherwise user is not able to come back
                //because value is not in the mapping table
                SetText(displayedValueString);
            }
        }

        protected override void WriteParameterValue()
        {
            if (TryConvertToValue(GetText()!, out var value))
            {
                // Needs a mapping parameter, since _displayMappingFunctions is dereferenced. The
                // parsed number is passed to MapFromDisplay as invariant-culture text, so 1.5
                // arrives as "1.5" whatever the UI culture is.
                Parameter.ScaledValue = _displayMappingFunctions!.MapFromDisplay(value.ToString(CultureInfo.InvariantCulture));
            }
        }

        /// <summary>
        /// Get the limit from the parameter.
        /// If the parameter has UI limits that differ from the sensor limits, then the UI limits are used.
        /// </summary>
        protected override IInputValidator GetLimiterFromParameter()
        {
            if (Parameter is IHaveSensorLimitsThatDifferFromUi parameterWithUiLimiters)
            {
                // Subscribed here, so this happens once, from the base constructor; Dispose
                // removes it.
                parameterWithUiLimiters.UiLimiterChanged += UiLimiterParameter_UiLimiterChanged;

                return new NumericInputValidator(parameterWithUiLimiters.UiLimiter.Min, parameterWithUiLimiters.UiLimiter.Max, ParameterProvidesOnlyIntegers);
            }

            return new NumericInputValidator(Parameter.Limiter.Min, Parameter.Limiter.Max, ParameterProvidesOnlyIntegers);
        }

        private void UiLimiterParameter_UiLimiterChanged(object? sender, EventArgs e)
        {
            if (sender is not IHaveSensorLimitsThatDifferFromUi parameterWithUiLimiters)
            {
                return;
            }

            // The validator is rebuilt from the UI limits rather than updated in place, and then
            // the text is redrawn.
            InputValidator = new NumericInputValidator(parameterWithUiLimiters.UiLimiter.Min, parameterWithUiLimiters.UiLimiter.Max, ParameterProvidesOnlyIntegers);
            UpdateDisplayedValue();
        }

        private string? GetMappedValueForDisplay()
        {
            // Falls back to the current text when there is no mapping or the mapped value cannot
            // be formatted.
            if (_displayMappingFunctions is not null &&
                InputConverter.TryValueToString(_displayMappingFunctions.MapInternalValueToDisplay(), out var mappedValueString))
            {
                return mappedValueString;
            }

            return GetText();
        }
    }
}
