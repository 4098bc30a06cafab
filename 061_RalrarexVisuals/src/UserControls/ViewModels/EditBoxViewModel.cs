/*
 * Backs an editable text box that keeps two texts: InternalText, the last confirmed value, and
 * DisplayedText, what is being typed. DisplayedText accepts writes only while IsEditing is true,
 * and each change is validated, with the message exposed through IDataErrorInfo. TryApplyInput
 * either reverts the typed text or ends editing, normalises the text through the converter, stores
 * it and passes it to InputConfirmationCallback. The handlers registered in the constructor keep
 * derived flags such as HasResetButton, IsResetEnabled and IsInputConfirmed in step, and
 * EditingMode overrides IsEditing in the Never and Always modes.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;

using Ralrarex.Common.EventHandling;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.Utils;

using Caliburn.Micro;

namespace Ralrarex.Visuals.UserControls.ViewModels
{
    public class EditBoxViewModel : PropertyChangedBase, IDataErrorInfo, IDisposable
    {
        public enum EditingModes
        {
            Never,
            Always,
            Toggle,
        }

        public enum HighlightModes
        {
            None,
            Text,
            Border,
        }

        private readonly PropertyChangedDistributor _pcd;
        private string _defaultText;
        private string _displayedText;
        private string _error;
        /// <summary>
        /// The default mode is Toggle, in which the caller switches editing on and off and an edit
        /// button is offered.
        /// </summary>
        private EditingModes _editingMode = EditingModes.Toggle;
        private HighlightModes _highlightMode;
        private string _internalText;
        private bool _isEditing;
        private bool _isInputConfirmationHandled;
        private bool _isResetEnabled;
        private Unit _unit = Unit.None;
        private string _tooltip;

        public EditBoxViewModel()
        {
            // Each entry pairs a property name with the handler to run when that property changes.
            // HighlightMode only needs HighlightIndex re-announced.
            _pcd = new PropertyChangedDistributor(this);
            _pcd.Add(nameof(EditingMode), OnEditingModeChanged);
            _pcd.Add(nameof(DefaultText), OnDefaultTextChanged);
            _pcd.Add(nameof(HighlightMode), () => NotifyOfPropertyChange(nameof(HighlightIndex)));
            _pcd.Add(nameof(InternalText), OnInternalTextChanged);
            _pcd.Add(nameof(DisplayedText), OnDisplayedTextChanged);
        }

        public Action<string> InputConfirmationCallback { get; set; }

        public IInputValidator InputValidator { get; set; }

        public IIntegerInputConverter InputConverter { get; set; }

        /// <summary>
        /// Compared with object.Equals, so two null texts count as confirmed.
        /// </summary>
        public bool IsInputConfirmed => Equals(_internalText, DisplayedText);

        public Unit Unit
        {
            get => _unit;
            set => Set(ref _unit, value);
        }

        public bool IsInputConfirmationHandled
        {
            get => _isInputConfirmationHandled;
            set => Set(ref _isInputConfirmationHandled, value);
        }

        public EditingModes EditingMode
        {
            get => _editingMode;
            set => Set(ref _editingMode, value);
        }

        public HighlightModes HighlightMode
        {
            get => _highlightMode;
            set => Set(ref _highlightMode, value);
        }

        /// <summary>
        /// The enum's position as an integer (None 0, Text 1, Border 2), for views that pick a
        /// style by index.
        /// </summary>
        public int HighlightIndex => (int)HighlightMode;

        public bool HasEditButton => EditingMode == EditingModes.Toggle;

        public bool HasResetButton => DefaultText != null;

        public bool IsResetEnabled
        {
            get => _isResetEnabled;
            set => Set(ref _isResetEnabled, value);
        }

        public bool IsEditing
        {
            get => _isEditing;
            // Routed through UpdateIsEditing, so in the Never and Always modes the requested value
            // is ignored.
            set => UpdateIsEditing(value);
        }

        public string InternalText
        {
            get => _internalText;
            private set => Set(ref _internalText, value);
        }

        public string DisplayedText
        {
            get => _displayedText;
            set
            {
                // Writes made while not editing are dropped without notice. SetText gets around
                // this by writing the field directly.
                if (IsEditing)
                {
                    Set(ref _displayedText, value);
                }
            }
        }

        public string Error
        {
            get => _error;
            set
            {
                if (_error != value)
                {
                    _error = value;
                    // Announces DisplayedText rather than Error, so bindings on DisplayedText
                    // query the IDataErrorInfo indexer again and show or clear the message.
                    NotifyOfPropertyChange(() => DisplayedText);
                }
            }
        }

        public string DefaultText
        {
            get => _defaultText;
            set => Set(ref _defaultText, value);
        }

        public string Tooltip
        {
            get => _tooltip;
            set => Set(ref _tooltip, value);
        }

        /// <summary>
        /// Only DisplayedText can carry an error; every other property name reports none.
        /// </summary>
        public string this[string columnName] => columnName == nameof(DisplayedText) ? Error : null;

        public void Dispose()
        {
            _pcd?.Dispose();
            // Clearing the callback means that later confirmations or resets call nothing.
            InputConfirmationCallback = null;
        }

        public void SetText(string text, bool highlightBorderOnChange = false)
        {
            // Writes the field directly so the text is set even outside edit mode, then stores the
            // same text as the confirmed value.
            Set(ref _displayedText, text);
            InternalText = text;
            if (highlightBorderOnChange)
            {
                HighlightBorder();
            }
        }

        public bool ValidateInput(string input)
        {
            // With no validator the error is an empty string, which counts as valid.
            Error = InputValidator?.ValidateInput(input) ?? string.Empty;
            return string.IsNullOrEmpty(Error);
        }

        public bool TryApplyInput()
        {
            if (!IsEditing)
            {
                return false;
            }

            // Input that is invalid, or that is equal to the stored value, is reverted: editing
            // ends and the method returns false without calling the callback.
            if (!ValidateInput(DisplayedText) || !AnyChanges())
            {
                CancelInput();
                return false;
            }

            // Editing ends before the text is stored, and the callback receives the converted
            // text, not what was typed.
            IsEditing = false;
            SetText(ConvertInput(DisplayedText));
            InputConfirmationCallback?.Invoke(InternalText);
            return true;
        }

        public void CancelInput()
        {
            if (IsEditing)
            {
                // Puts the last confirmed text back in the display before leaving edit mode.
                SetText(InternalText);
                IsEditing = false;
            }
        }

        public void ResetToDefault()
        {
            if (DefaultText != null)
            {
                // Works whether or not editing is on, and fires the callback even when the text
                // already equals the default.
                SetText(DefaultText);
                InputConfirmationCallback?.Invoke(InternalText);
                UpdateResetEnabled();
            }
        }

        /// <summary>
        /// Normalises text by a round trip through the converter: parse it to a number, then format
        /// it back. Numeric converters parse to double and others to long. If either step fails,
        /// the input is returned unchanged.
        /// </summary>
        private string ConvertInput(string input)
        {
            if (InputConverter == null)
            {
                return input;
            }

            bool inputConvertedToConverterValue;
            bool convertedInputTypeConverted;
            string convertedInput;
            if (InputConverter is INumericInputConverter doubleConverter)
            {
                inputConvertedToConverterValue = doubleConverter.TryStringToValue(
                    input, out double converterValue);
                convertedInputTypeConverted = InputConverter.TryValueToString(converterValue, out convertedInput);
            }
            else
            {
                inputConvertedToConverterValue = InputConverter.TryStringToValue(input, out long converterValue);
                convertedInputTypeConverted = InputConverter.TryValueToString(converterValue, out convertedInput);
            }

            return inputConvertedToConverterValue && convertedInputTypeConverted ? convertedInput : input;
        }

        private bool AnyChanges()
        {
            // Without a converter the texts are compared as strings. With a converter, the
            // converter decides equality, which can treat differently written texts as the same
            // value.
            return InputConverter == null
                ? DisplayedText != InternalText
                : !InputConverter.ValuesAreEqual(DisplayedText, InternalText);
        }

        private void OnDefaultTextChanged()
        {
            NotifyOfPropertyChange(nameof(HasResetButton));
            UpdateResetEnabled();
        }

        private void OnInternalTextChanged()
        {
            NotifyOfPropertyChange(nameof(IsInputConfirmed));
            UpdateResetEnabled();
        }

        private void OnDisplayedTextChanged()
        {
            // Validation runs on every change to the typed text, so Error always reflects the
            // current input.
            ValidateInput(_displayedText); 
            NotifyOfPropertyChange(nameof(IsInputConfirmed));
        }

        private void OnEditingModeChanged()
        {
            // Re-applies the current editing flag under the new mode's rules, so switching to
            // Always starts editing and switching to Never stops it.
            UpdateIsEditing();
            NotifyOfPropertyChange(nameof(HasEditButton));
            UpdateResetEnabled();
        }

        private void UpdateIsEditing(bool value)
        {
            if (EditingMode == EditingModes.Never)
            {
                Set(ref _isEditing, false);
            }
            else if (EditingMode == EditingModes.Always)
            {
                Set(ref _isEditing, true);
            }
            else
            {
                Set(ref _isEditing, value);
            }
        }

        private void UpdateIsEditing()
        {
            UpdateIsEditing(_isEditing);
        }

        private void UpdateResetEnabled()
        {
            // Enabled only when a default exists, the mode allows editing, and the confirmed text
            // differs from the default. For example, a default of "0" with confirmed text "5" in
            // Toggle mode gives true.
            IsResetEnabled = HasResetButton && EditingMode != EditingModes.Never && InternalText != DefaultText;
        }

        private void HighlightBorder()
        {
            HighlightMode = HighlightModes.Border;
            // A continuation clears the border highlight two seconds after it was set.
            Task.Delay(2000).ContinueWith(task => HighlightMode = HighlightModes.None);
        }
    }
}
