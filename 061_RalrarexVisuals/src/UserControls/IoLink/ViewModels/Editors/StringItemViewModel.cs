/*
 * Edits a string sensor variable through a local copy. Text typed by the user is length-checked
 * and kept, and Apply writes it to the variable. The device value is read back with trailing NUL
 * characters removed, so comparisons ignore that padding.
 */
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Import.DataItem;

namespace Ralrarex.Visuals.UserControls.IoLink.ViewModels.Editors
{
    public class StringItemViewModel : ValueEditorViewModel
    {
        private readonly int _maxLength;
        private readonly ISensorVariable<string> _variable;
        private string _localValue;

        public StringItemViewModel(ISensorVariable<string> variable)
            : base(variable)
        {
            _variable = variable;
            // A length of zero or less disables the limit check in ParseAndValidateValueInternal.
            _maxLength = _variable.Item.GetStringLength();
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
            return string.Equals(_localValue, _variable.Value?.TrimEnd('\0'));
        }

        protected override string GetDisplayedValue()
        {
            if (string.IsNullOrEmpty(_localValue))
            {
                return string.Empty;
            }

            return _localValue;
        }

        protected override string ParseAndValidateValueInternal(string value)
        {
            // Null text passes; an over-long value returns the message and leaves the previous
            // local value in place.
            if (value != null && _maxLength > 0 && value.Length > _maxLength)
            {
                return $"Text is too long (max. {_maxLength} characters)!";
            }

            _localValue = value;

            return null;
        }

        protected override void ReadFromVariableInternal()
        {
            // Trailing NULs are dropped here as in LocalValueEqualsDeviceValue, so a padded
            // "abc\0\0" reads and compares as "abc".
            _localValue = _variable.Value?.TrimEnd('\0');
        }
    }
}
