/*
 * Edits a nullable DateTime sensor variable, delegating all formatting and parsing to the injected
 * ITimeDisplayFormatHandler. Typed text becomes the local value only when the handler returns a
 * non-null result. Otherwise the editor reports a conversion error and the local value keeps its
 * previous content. Apply copies the local value to the variable.
 */
using System;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Visuals.UserControls.IoLink.ViewModels.Editors.DisplayFormat;

namespace Ralrarex.Visuals.UserControls.IoLink.ViewModels.Editors
{
    public class TimeItemViewModel : ValueEditorViewModel
    {
        private readonly ITimeDisplayFormatHandler _displayFormatHandler;
        private readonly Ralrarex.Common.Import.IoLink.DataItem.IDataItem _item;
        private readonly ISensorVariable<DateTime?> _variable;
        private DateTime? _localValue;

        public TimeItemViewModel(ISensorVariable<DateTime?> variable, ITimeDisplayFormatHandler displayFormatHandler)
            : base(variable)
        {
            _variable = variable;
            _displayFormatHandler = displayFormatHandler;
            _item = variable.Item;

            Initialize();
        }

        /// <summary>
        /// Follows the item's IsWritable flag.
        /// </summary>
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
            // Nullable equality treats two nulls as equal, so an empty local value matches an
            // empty device value.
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
            // With no value yet, the text is accepted unparsed and no error is returned.
            if (State == ItemState.Empty)
            {
                return null;
            }

            if (ParseDisplayedValue(value, out var dateTime))
            {
                _localValue = dateTime;

                return null;
            }

            return "Error converting value!";
        }

        private bool ParseDisplayedValue(string text, out DateTime? value)
        {
            // The handler signals unreadable text by returning null, which is the only failure
            // test.
            value = _displayFormatHandler.ParseFromDisplay(text);

            return value != null;
        }
    }
}
