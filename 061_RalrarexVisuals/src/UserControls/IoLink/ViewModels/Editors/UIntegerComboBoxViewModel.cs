/*
 * Backs a combo box for an unsigned integer variable. The value comes either from a chosen single
 * value, converted with Convert.ToUInt64, or from typed decimal text. Typed text is parsed and
 * checked against the data item's range when one exists. The display shows the name of a matching
 * single value or else the plain decimal number, and Apply writes the local value to the variable.
 */
using System;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Import.DataItem;

namespace Ralrarex.Visuals.UserControls.IoLink.ViewModels.Editors
{
    public class UIntegerComboBoxViewModel : ComboBoxViewModel
    {
        private readonly ISensorVariable<ulong?> _variable;
        private ulong? _localValue;

        public UIntegerComboBoxViewModel(ISensorVariable<ulong?> variable)
            : base(variable)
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
            // Plain decimal only: "-1" and "1.5" fail here.
            var converted = ulong.TryParse(value, out var numericValue);

            if (!converted)
            {
                return "Cannot convert value!";
            }

            // Without a range, any parsed number is accepted.
            if (_dataItem.Range == null)
            {
                _localValue = numericValue;

                return null;
            }

            if (_dataItem.Range.IsValid(numericValue))
            {
                _localValue = numericValue;

                return null;
            }

            // Out-of-range text leaves the previous local value in place.
            return "Value out of range";
        }

        protected override string GetDisplayedValue()
        {
            if (_localValue == null)
            {
                return string.Empty;
            }

            if (_singleValues.TryFindMatchForValue(_localValue.Value, out var matchingSingleValue))
            {
                return matchingSingleValue.Name;
            }

            return _localValue.ToString();
        }

        protected override bool LocalValueEqualsDeviceValue()
        {
            if (_variable.Value == null)
            {
                // A null device value never counts as equal, even when the local value is null
                // too.
                return false;
            }

            return _localValue.Equals(_variable.Value);
        }

        protected override void SetLocalValue(ISingleValue singleValue)
        {
            _localValue = Convert.ToUInt64(singleValue.Value);
        }

        protected override bool IsLocalValueNull()
        {
            return _localValue == null;
        }

        protected override void ReadFromVariableInternal()
        {
            _localValue = _variable.Value;
        }
    }
}
