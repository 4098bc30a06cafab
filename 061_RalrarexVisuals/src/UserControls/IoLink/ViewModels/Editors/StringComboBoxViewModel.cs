/*
 * Combo-box editor for a string variable. A chosen name stores that single value's string, and any
 * other text is stored as typed with no validation. `Apply` writes the local string to the device.
 */
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Import.DataItem;

namespace Ralrarex.Visuals.UserControls.IoLink.ViewModels.Editors
{
    public class StringComboBoxViewModel : ComboBoxViewModel
    {
        private readonly ISensorVariable<string> _variable;
        private string _localValue;

        public StringComboBoxViewModel(ISensorVariable<string> variable) : base(variable)
        {
            _variable = variable;
            Initialize();
        }

        public override void Apply()
        {
            _variable.Value = _localValue;
        }

        protected override bool IsLocalValueNull()
        {
            // An empty string counts as no value, the same as null.
            return string.IsNullOrEmpty(_localValue);
        }

        protected override bool LocalValueEqualsDeviceValue()
        {
            // A null device value never counts as equal.
            if (_variable.Value == null)
            {
                return false;
            }

            return _localValue.Equals(_variable.Value);
        }

        protected override string GetDisplayedValue()
        {
            if (_localValue == null)
            {
                return string.Empty;
            }

            if (_singleValues.TryFindMatchForValue(_localValue, out var matchingKey))
            {
                return matchingKey.Name;
            }

            return _localValue;
        }

        protected override void ReadFromVariableInternal()
        {
            _localValue = _variable.Value;
        }

        protected override string TrySetLocalValue(string value)
        {
            // Free text is always accepted, so this path never returns an error.
            _localValue = value;

            return null;
        }

        protected override void SetLocalValue(ISingleValue singleValue)
        {
            // A single value whose object is not a string leaves the local value null.
            _localValue = singleValue.Value as string;
        }
    }
}
