/*
 * Combo-box editor for a nullable long variable. It mirrors the float combo box, but parses with
 * `long.TryParse` and converts single values with `Convert.ToInt64`.
 */
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Import.DataItem;
using System;

namespace Ralrarex.Visuals.UserControls.IoLink.ViewModels.Editors
{
    public class IntegerComboBoxViewModel : ComboBoxViewModel
    {
        private readonly ISensorVariable<long?> _variable;
        private long? _localValue;

        public IntegerComboBoxViewModel(ISensorVariable<long?> variable)
            : base(variable)
        {
            _variable = variable;
            // The lambda reads `_localValue` when it is called, not when it is created, so it
            // always compares against the current local value.
            _selector = (o) => (long?) o == _localValue;

            Initialize();
        }

        public override void Apply()
        {
            _variable.Value = _localValue;
        }

        protected override string TrySetLocalValue(string value)
        {
            // Parsing uses the current culture; text with a fraction, such as "2.5", fails and
            // returns the conversion error.
            if (long.TryParse(value, out var longValue) == false)
            {
                return "Cannot convert value!";
            }

            // With no range, any long is accepted. With a range, an out-of-range value leaves
            // `_localValue` unchanged.
            if (_dataItem.Range == null)
            {
                _localValue = longValue;

                return null;
            }

            if (_dataItem.Range.IsValid(longValue))
            {
                _localValue = longValue;

                return null;
            }

            return "Value out of range";
        }

        protected override bool LocalValueEqualsDeviceValue()
        {
            return _localValue.Equals(_variable.Value);
        }

        protected override string GetDisplayedValue()
        {
            if (_localValue.HasValue == false)
            {
                return string.Empty;
            }

            // Shows a single value's name when one matches, otherwise the number's `ToString()`.
            if (_singleValues.TryFindMatchForValue(_localValue.Value, out var singleValue))
            {
                return singleValue.Name;
            }

            return _localValue.ToString();
        }

        protected override void SetLocalValue(ISingleValue singleValue)
        {
            _localValue = Convert.ToInt64(singleValue.Value);
        }

        protected override bool IsLocalValueNull()
        {
            return !_localValue.HasValue;
        }

        protected override void ReadFromVariableInternal()
        {
            _localValue = _variable.Value;
        }
    }
}
