/*
 * Free-text editor for a nullable float variable. The display-format handler does both the
 * formatting and the parsing, and the item's range, when present, bounds accepted values. `Apply`
 * copies the local value to the device variable.
 */
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Visuals.UserControls.IoLink.ViewModels.Editors.DisplayFormat;

namespace Ralrarex.Visuals.UserControls.IoLink.ViewModels.Editors
{
    public class FloatItemViewModel : ValueEditorViewModel
    {
        private readonly IFloatDisplayFormatHandler _displayFormatHandler;
        private readonly ISensorVariable<float?> _variable;
        private float? _localValue;

        public FloatItemViewModel(ISensorVariable<float?> variable,
            IFloatDisplayFormatHandler displayFormatHandler)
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

        protected override void ReadFromVariableInternal()
        {
            _localValue = _variable.Value;
        }

        protected override string ParseAndValidateValueInternal(string value)
        {
            // In the `Empty` state any text is accepted without parsing, and `_localValue` is left
            // as it is.
            if (State == ItemState.Empty)
            {
                return null;
            }

            var parseValue = _displayFormatHandler.ParseFromDisplay(value);

            if (parseValue == null)
            {
                return "Error converting value!";
            }

            var range = _variable.Item.Range;

            if (range == null)
            {
                _localValue = parseValue;
                return null;
            }

            // The cast is safe here because the null case has already returned.
            if (range.IsValid((float) parseValue))
            {
                _localValue = parseValue;
                return null;
            }

            return "Value out of range!";
        }
    }
}
