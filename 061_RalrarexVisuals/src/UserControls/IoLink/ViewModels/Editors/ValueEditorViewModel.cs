/*
 * Adds editing to ValueViewModel. Setting DisplayedValue parses the text through the subclass's
 * ParseAndValidateValueInternal and keeps any error message for the IDataErrorInfo indexer. On
 * success it recomputes State and raises ValueEntered. While IsEditing is true the typed text
 * stays as entered; when editing ends, valid input is reformatted and invalid input is undone by
 * reloading from the variable. InitFromFile loads text from a file and installs a callback that
 * switches State between LoadedFromFile and LocallyChanged as later edits match or differ from
 * that text.
 */
using System;
using System.ComponentModel;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.EventHandling;

namespace Ralrarex.Visuals.UserControls.IoLink.ViewModels.Editors
{
    public abstract class ValueEditorViewModel : ValueViewModel, IDataErrorInfo
    {
        /// <summary>
        /// Routes changes of IsEditing to OnIsEditingChanged; disposed together with this object.
        /// </summary>
        private readonly PropertyChangedDistributor _pcd;
        private string _error;
        private bool _isEditing;
        protected Action<string> _postUpdateDisplayedValued;
        /// <summary>
        /// Displayed text recorded after loading from file, which the callback set in InitFromFile
        /// compares against.
        /// </summary>
        protected string _valueFromFile;

        protected ValueEditorViewModel(ISensorVariable variable)
            : base(variable)
        {
            _pcd = new PropertyChangedDistributor(this);
            _pcd.Add(nameof(IsEditing), OnIsEditingChanged);
        }

        public override string DisplayedValue
        {
            get => _displayedValue;
            set
            {
                if (_displayedValue == value)
                {
                    return;
                }

                _displayedValue = value;

                // The first entry into an empty item marks it as locally changed before parsing.
                if (State == ItemState.Empty)
                {
                    State = ItemState.LocallyChanged;
                }

                // A failed parse keeps the typed text in _displayedValue and the message in
                // _error, where the indexer reports it.
                _error = ParseAndValidateValue(_displayedValue);

                NotifyOfPropertyChange(nameof(DisplayedValue));
            }
        }

        public string this[string columnName]
        {
            get
            {
                if (columnName == nameof(DisplayedValue))
                {
                    return _error;
                }

                return null;
            }
        }

        public string Error { get; }

        public bool IsEditing
        {
            get => _isEditing;
            set => Set(ref _isEditing, value);
        }

        public event EventHandler ValueEntered;

        public override void Dispose()
        {
            base.Dispose();

            _pcd?.Dispose();
        }

        public abstract void Apply();

        /// <summary>
        /// Reloads the local value from the variable. If the variable is then in error, it is read
        /// from the device again and the view is reloaded once more.
        /// </summary>
        public virtual void Undo()
        {
            UpdateFromVariable();

            if (State == ItemState.Error)
            {
                Variable.ReadFromDevice();
                UpdateFromVariable();
            }
        }

        public virtual void InitFromFile(string initializer)
        {
            // Example: with file text "12", typing "13" gives LocallyChanged and typing "12" again
            // gives LoadedFromFile, provided the formatted text matches exactly.
            _postUpdateDisplayedValued = value => State = value.Equals(_valueFromFile) ? ItemState.LoadedFromFile : ItemState.LocallyChanged;
            // Set before parsing so the item is no longer Empty, since the time and number editors
            // skip parsing in that state.
            State = ItemState.LoadedFromFile;

            _error = ParseAndValidateValue(initializer);
            if (_error != null)
            {
                // A file value that fails to parse is shown as-is with its error.
                _displayedValue = initializer;
                _valueFromFile = initializer;
                State = ItemState.Error;
                NotifyOfPropertyChange(nameof(DisplayedValue));
                return;
            }

            // Records the formatted text, not the raw initializer, as the file value.
            ReloadFileValue();

            // Needed again because the callback ran during parsing against the previous file text
            // and may have set LocallyChanged.
            State = ItemState.LoadedFromFile;
        }

        public void ReloadFileValue()
        {
            _valueFromFile = DisplayedValue;
        }

        protected override void PostUpdateFromDevice()
        {
            base.PostUpdateFromDevice();

            // Reloading from the variable discards any pending parse error.
            _error = null;
            NotifyOfPropertyChange(nameof(DisplayedValue));
        }

        protected void InvokeValueEntered()
        {
            ValueEntered?.Invoke(this, null);
        }

        protected string ParseAndValidateValue(string value)
        {
            var error = ParseAndValidateValueInternal(value);

            if (error != null)
            {
                return error;
            }

            // A value equal to the device's takes the variable's mapped state; any other value is
            // a local change.
            State = LocalValueEqualsDeviceValue() ? MapState(Variable.State) : ItemState.LocallyChanged;

            // Raised before reformatting, so handlers run while the display still holds the typed
            // text.
            InvokeValueEntered();
            UpdateDisplayedValue();
            _postUpdateDisplayedValued?.Invoke(_displayedValue);

            return null;
        }

        protected abstract string ParseAndValidateValueInternal(string value);

        private void UpdateDisplayedValue()
        {
            //Value cannot be formatted while editing. Formatting values will be executed in OnIsEditingChanged as soon as the edit box is losing focus.
            if (IsEditing)
            {
                return;
            }

            _displayedValue = GetDisplayedValue();
            NotifyOfPropertyChange(nameof(DisplayedValue));
        }

        private void OnIsEditingChanged()
        {
            if (IsEditing)
            {
                return;
            }

            // After editing, valid input gets its formatted form; input with an error is discarded
            // by Undo.
            if (string.IsNullOrEmpty(_error))
            {
                _displayedValue = GetDisplayedValue();
                NotifyOfPropertyChange(nameof(DisplayedValue));
            }
            else
            {
                Undo();
            }
        }
    }
}
