/*
 * Edits an unsigned integer variable through a local copy. Typed text is turned into a number by
 * the injected IUIntegerDisplayFormatHandler, checked against the item's range when one exists,
 * and only then stored. Conversion and range failures return separate messages and leave the local
 * value unchanged. Display formatting goes through the same handler, with null shown as empty
 * text, and Apply writes the local value to the variable.
 */
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Import.DataItem;
using Ralrarex.Visuals.UserControls.IoLink.ViewModels.Editors.DisplayFormat;

namespace Ralrarex.Visuals.UserControls.IoLink.ViewModels.Editors
{
    public class UIntegerItemViewModel : ValueEditorViewModel
    {
        private readonly IUIntegerDisplayFormatHandler _displayFormatHandler;
        private readonly ISensorVariable<ulong?> _variable;
        private ulong? _localValue;

        public UIntegerItemViewModel(ISensorVariable<ulong?> variable, IUIntegerDisplayFormatHandler displayFormatHandler)
            : base(variable)
        {
            _variable = variable;
            _displayFormatHandler = displayFormatHandler;

            Initialize();
        }

        public override void Apply()
        {
            _variable.Value = _localValue;
        }

        protected override bool IsLocalValueNull()
        {
            return _localValue == null;
        }

        protected override bool LocalValueEqualsDeviceValue()
        {
            // Nullable equality: two nulls are equal, a null and a number are not.
            return _localValue.Equals(_variable.Value);
        }

        protected override string GetDisplayedValue()
        {
            if (IsLocalValueNull())
            {
                return string.Empty;
            }

            return _displayFormatHandler.FormatForDisplay(_localValue);
        }

        protected override string ParseAndValidateValueInternal(string value)
        {
            // No parsing happens while the item is Empty; the text is accepted without an error.
            if (State == ItemState.Empty)
            {
                return null;
            }

            if (ParseDisplayedValue(value, out var numericValue))
            {
                // The range is read from the variable's item on every parse rather than cached.
                if (IsValueInRange(_variable.Item.Range, numericValue))
                {
                    _localValue = numericValue;

                    return null;
                }

                return "Value out of range!";
            }

            return "Error converting value!";
        }

        protected override void ReadFromVariableInternal()
        {
            _localValue = _variable.Value;
        }

        private bool IsValueInRange(IRange range, ulong value)
        {
            // A missing range accepts every parsed value.
            if (range == null)
            {
                return true;
            }

            return range.IsValid(value);
        }

        private bool ParseDisplayedValue(string text, out ulong value)
        {
            var number = _displayFormatHandler.ParseFromDisplay(text);

            if (number != null)
            {
                value = number.Value;

                return true;
            }

            // The caller reads the number only when true is returned; 0 is set because an out
            // parameter must be assigned.
            value = 0;

            return false;
        }
    }
}
