/*
 * Edits a nullable TimeSpan sensor variable; the injected ITimeSpanDisplayFormatHandler turns the
 * local value into text and typed text back into a value. A non-null parse result replaces the
 * local value, while a null one produces the "Error converting value!" message and keeps the old
 * value. Apply writes the local value to the variable, and IsEditable mirrors the item's
 * IsWritable flag.
 */
using System;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Visuals.UserControls.IoLink.ViewModels.Editors.DisplayFormat;

namespace Ralrarex.Visuals.UserControls.IoLink.ViewModels.Editors
{
    public class TimeSpanItemViewModel : ValueEditorViewModel
    {
        private readonly ITimeSpanDisplayFormatHandler _displayFormatHandler;
        private readonly Ralrarex.Common.Import.IoLink.DataItem.IDataItem _item;
        private readonly ISensorVariable<TimeSpan?> _variable;
        private TimeSpan? _localValue;

        public TimeSpanItemViewModel(ISensorVariable<TimeSpan?> variable, ITimeSpanDisplayFormatHandler displayFormatHandler)
            : base(variable)
        {
            _variable = variable;
            _displayFormatHandler = displayFormatHandler;
            _item = variable.Item;

            Initialize();
        }

        public bool IsEditable => _item.IsWritable;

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
            // Two nulls compare equal under Nullable equality, so an unset local value matches an
            // unset device value.
            return _localValue.Equals(_variable.Value);
        }

        protected override string GetDisplayedValue()
        {
            return _displayFormatHandler.FormatForDisplay(_localValue);
        }

        protected override void ReadFromVariableInternal()
        {
            _localValue = _variable.Value;
        }

        protected override string ParseAndValidateValueInternal(string value)
        {
            // While the item is Empty the text is taken without parsing and no error is reported.
            if (State == ItemState.Empty)
            {
                return null;
            }

            if (ParseDisplayedValue(value, out var timeSpan))
            {
                _localValue = timeSpan;

                return null;
            }

            return "Error converting value!";
        }

        private bool ParseDisplayedValue(string text, out TimeSpan? value)
        {
            // Success is judged only by a non-null result from the handler.
            value = _displayFormatHandler.ParseFromDisplay(text);

            return value != null;
        }
    }
}
