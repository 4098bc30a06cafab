/*
 * Edits a nullable boolean sensor variable. The device value is read into `_localValue`, and text
 * the user types is parsed into that same copy through the display-format handler. `Apply` writes
 * the copy back to the variable. Display text prefers a named single value of the data item over
 * the handler's formatting. Both fields are assigned before `Initialize`, because the overrides in
 * this class read them.
 */
using System;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Visuals.UserControls.IoLink.ViewModels.Editors.DisplayFormat;
using Ralrarex.Common.Import.DataItem;

namespace Ralrarex.Visuals.UserControls.IoLink.ViewModels.Editors
{
    public class BooleanViewModel : ValueEditorViewModel
    {
        private readonly IBooleanDisplayFormatHandler _displayFormatHandler;
        private readonly ISensorVariable<bool?> _variable;
        private bool? _localValue;

        public BooleanViewModel(ISensorVariable<bool?> variable,
            IBooleanDisplayFormatHandler displayFormatHandler)
            : base(variable)
        {
            _variable = variable;
            _displayFormatHandler = displayFormatHandler;

            Initialize();
        }

        public bool? Value
        {
            get { return _localValue; }
            // The setter never touches `_localValue` directly; it only pushes text into
            // `DisplayedValue`. A null value becomes the empty string, because `Nullable.ToString`
            // returns "" when no value is present.
            set { DisplayedValue = value.HasValue ? _displayFormatHandler.FormatForDisplay(value) : value.ToString(); }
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
            if (_localValue.HasValue == false)
            {
                return _displayFormatHandler.FormatForDisplay(null);
            }

            // A named single value of the data item takes precedence over formatting. For example,
            // if `true` is listed under a name, that name is shown instead of the handler's text.
            if (Variable.Item.GetSingleValues().TryFindMatchForValue(_localValue.Value, out var singleValue))
            {
                return singleValue.Name;
            }

            return _displayFormatHandler.FormatForDisplay(_localValue);
        }

        protected override string ParseAndValidateValueInternal(string value)
        {
            var parsedValue = _displayFormatHandler.ParseFromDisplay(value);

            // These parse hooks return null on success and an error text on failure. On failure
            // `_localValue` keeps its previous value.
            if (parsedValue.HasValue == false)
            {
                return "Boolean value expected.";
            }

            _localValue = parsedValue;
            return null;
        }

        protected override void ReadFromVariableInternal()
        {
            _localValue = _variable.Value;
        }

        protected override void PostUpdateFromDevice()
        {
            // `Value` reads `_localValue`, which a device update changes, so bindings to `Value`
            // must be told to refresh.
            NotifyOfPropertyChange(nameof(Value));
        }
    }
}
