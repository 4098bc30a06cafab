/*
 * Combo-box editor for a nullable float variable. A chosen name sets the local value from that
 * single value's object. Other text is parsed as a float and checked against the item's range.
 * `Apply` writes the local value to the device.
 */
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Import.DataItem;
using System;

namespace Ralrarex.Visuals.UserControls.IoLink.ViewModels.Editors
{
    public class FloatComboBoxViewModel : ComboBoxViewModel
    {
        private readonly ISensorVariable<float?> _variable;
        private float? _localValue;

        public FloatComboBoxViewModel(ISensorVariable<float?> variable) : base(variable)
        {
            _variable = variable;
            Initialize();
        }

        public override void Apply()
        {
            _variable.Value = _localValue;
        }

        protected override string TrySetLocalValue(string value)
        {
            float floatValue;
            // `float.TryParse` without a culture argument uses the current culture, so for example
            // "3.5" parses only where '.' is the decimal separator.
            if (float.TryParse(value, out floatValue) == false)
            {
                return "Cannot convert value!";
            }

            // Without a range, any parsed float is accepted. With a range, a value outside it
            // leaves `_localValue` unchanged.
            if (_dataItem.Range == null)
            {
                _localValue = floatValue;

                return null;
            }

            if (_dataItem.Range.IsValid(floatValue))
            {
                _localValue = floatValue;

                return null;
            }
            else
            {
                return "Value out of range";
            }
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

            // A value that equals a single value shows that value's name; otherwise the plain
            // float text is shown.
            if (_singleValues.TryFindMatchForValue(_localValue.Value, out var singleValue))
            {
                return singleValue.Name;
            }

            return _localValue.ToString();
        }

        protected override void SetLocalValue(ISingleValue singleValue)
        {
            // `Convert.ToSingle` accepts any convertible numeric object, so a single value stored,
            // for example, as a double still converts.
            _localValue = Convert.ToSingle(singleValue.Value);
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
