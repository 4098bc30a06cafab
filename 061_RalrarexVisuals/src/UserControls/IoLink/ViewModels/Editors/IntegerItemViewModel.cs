/*
 * Free-text editor for a nullable long variable. Text is turned into a long by the integer
 * display-format handler and accepted only if the item's range, when present, allows it. `Apply`
 * then writes the local value to the device. Two private helpers split the parse step from the
 * range check.
 */
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Visuals.UserControls.IoLink.ViewModels.Editors.DisplayFormat;
using Ralrarex.Common.Import.IoLink.DataItem;
using Range = Ralrarex.Common.Import.IoLink.DataItem.Range;

namespace Ralrarex.Visuals.UserControls.IoLink.ViewModels.Editors
{
    public class IntegerItemViewModel : ValueEditorViewModel
    {
        private readonly IIntegerDisplayFormatHandler _displayFormatHandler;
        private readonly ISensorVariable<long?> _variable;
        private long? _localValue;

        public IntegerItemViewModel(
            ISensorVariable<long?> variable,
            IIntegerDisplayFormatHandler displayFormatHandler)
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
            return !_localValue.HasValue;
        }

        protected override bool LocalValueEqualsDeviceValue()
        {
            return _localValue.Equals(_variable.Value);
        }

        protected override string GetDisplayedValue()
        {
            return IsLocalValueNull() == false
                ? _displayFormatHandler.FormatForDisplay(_localValue)
                : string.Empty;
        }

        protected override string ParseAndValidateValueInternal(string value)
        {
            // In the `Empty` state the text is accepted without parsing, and the local value is
            // untouched.
            if (State == ItemState.Empty)
            {
                return null;
            }

            // Any text the handler cannot parse gives the conversion error, and `_localValue`
            // keeps its old value.
            if (ParseDisplayedValue(value, out var parsedValue) == false)
            {
                return "Error converting value!";
            }

            var range = _variable.Item.Range;

            // A null range counts as unbounded, so every parsed value passes.
            if (IsValueInRange(range, parsedValue))
            {
                _localValue = parsedValue;
                return null;
            }

            return "Value out of range!";
        }

        protected override void ReadFromVariableInternal()
        {
            _localValue = _variable.Value;
        }

        private bool IsValueInRange(Range range, long value)
        {
            if (range == null)
            {
                return true;
            }

            return range.IsValid(value);
        }

        /// <summary>
        /// Turns the handler's nullable result into a bool-plus-out pair. `value` is 0 whenever
        /// false is returned.
        /// </summary>
        private bool ParseDisplayedValue(string text, out long value)
        {
            var parseValue = _displayFormatHandler.ParseFromDisplay(text);

            if (parseValue != null)
            {
                value = (long) parseValue;
                return true;
            }

            value = 0;
            return false;
        }
    }
}
