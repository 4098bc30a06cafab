/*
 * Base for showing one sensor variable. A subclass keeps a local copy of the value, and this class
 * keeps that copy in step with the variable and exposes display text, an ItemState and a
 * description of that state. A change of the variable's value reruns UpdateFromVariable, which
 * reads the local copy, formats it, maps the state and notifies; a change of the variable's state
 * only remaps State. Subclasses call Initialize once their own fields are set, and Dispose removes
 * the event handlers. An extension removes CultureUtils.ThinSpace characters from numeric views
 * before copying to the clipboard.
 */
using System;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.UserControls.IoLink.ViewModels.Editors.DisplayFormat;
using Caliburn.Micro;

namespace Ralrarex.Visuals.UserControls.IoLink.ViewModels.Editors
{
    public abstract class ValueViewModel : PropertyChangedBase, IDisposable
    {
        /// <summary>
        /// May be null, as for an editor without a variable; the constructor, Dispose, UpdateState
        /// and GetStateDescription check for that.
        /// </summary>
        protected readonly ISensorVariable Variable;
        protected ItemState _state;
        protected string _stateDescription;

        /// <summary>
        /// Starts empty so bindings read an empty string before the first update.
        /// </summary>
        protected string _displayedValue = string.Empty;

        protected ValueViewModel(ISensorVariable variable)
        {
            // Computed before Variable is assigned; the State setter keeps the description current
            // afterwards.
            _stateDescription = GetStateDescription(_state);
            Variable = variable;

            if (variable != null)
            {
                Variable.ValueChanged += Variable_ValueChanged;
                Variable.StateChanged += Variable_StateChanged;
            }
        }

        public string Unit { get; set; }

        public ItemState State
        {
            get => _state;
            protected set
            {
                // An unchanged state raises nothing and keeps the old description.
                if (_state == value)
                {
                    return;
                }

                _state = value;
                NotifyOfPropertyChange(() => State);
                // For Error, the description reads the variable's error text at this moment.
                StateDescription = GetStateDescription(value);
            }
        }

        public string StateDescription
        {
            get => _stateDescription;
            set => Set(ref _stateDescription, value);
        }

        public virtual string DisplayedValue
        {
            get => _displayedValue;
            // The setter ignores input, so the base value is read-only; ValueEditorViewModel
            // overrides it.
            set { }
        }

        public virtual void Dispose()
        {
            if (Variable != null)
            {
                Variable.ValueChanged -= Variable_ValueChanged;
                Variable.StateChanged -= Variable_StateChanged;
            }
        }

        public void UpdateFromVariable()
        {
            // Order matters: the local copy is read before formatting because GetDisplayedValue
            // formats that copy, and PostUpdateFromDevice runs last, after notification.
            ReadFromVariableInternal();

            _displayedValue = GetDisplayedValue();

            UpdateState();
            NotifyOfPropertyChange(nameof(DisplayedValue));

            PostUpdateFromDevice();
        }

        protected virtual void PostUpdateFromDevice()
        {
        }

        protected void Initialize()
        {
            // Calls subclass members, so subclasses call this at the end of their constructors,
            // after their fields are set.
            UpdateFromVariable();
        }

        protected void UpdateState()
        {
            // Without a variable the state is left as it is.
            if (Variable != null)
            {
                State = MapState(Variable.State);
            }
        }

        protected ItemState MapState(IVariableState variableState)
        {
            // Each variable state maps to the ItemState of the same meaning, with Unknown becoming
            // Empty. No variable state maps to LoadedFromFile, and an unlisted type throws
            // ArgumentOutOfRangeException.
            switch (variableState.Type)
            {
                case VariableState.Unknown:
                    return ItemState.Empty;

                case VariableState.DefaultValue:
                    return ItemState.DefaultValue;

                case VariableState.SyncWithDevice:
                    return ItemState.SyncWithDevice;

                case VariableState.LocallyChanged:
                    return ItemState.LocallyChanged;

                case VariableState.Error:
                    return ItemState.Error;

                default:
                    throw new ArgumentOutOfRangeException(nameof(variableState), variableState, null);
            }
        }

        protected abstract bool IsLocalValueNull();

        protected abstract bool LocalValueEqualsDeviceValue();

        protected abstract string GetDisplayedValue();

        protected abstract void ReadFromVariableInternal();

        private void Variable_StateChanged(object sender, VariableStateChangedEventArgs e)
        {
            UpdateState();
        }

        private void Variable_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            UpdateFromVariable();
        }

        private string GetStateDescription(ItemState itemState)
        {
            switch (itemState)
            {
                case ItemState.Empty:
                    return "No value";
                case ItemState.DefaultValue:
                    return "Default value";
                case ItemState.SyncWithDevice:
                    return "Sync with device";
                case ItemState.LocallyChanged:
                    return "Local change";
                case ItemState.LoadedFromFile:
                    return "Loaded from file";
                case ItemState.Error:
                    var errorState = Variable?.State as IVariableErrorState;
                    if (errorState == null)
                    {
                        return "Error reading / writing value";
                    }

                    // TrimEnd with an empty array removes trailing whitespace, so an error text
                    // "Timeout " becomes "Error: Timeout".
                    return "Error: " + errorState.ErrorText.TrimEnd(Array.Empty<char>());
                default:
                    return "No value";
            }
        }
    }

    public static class ValueViewModelExtensions
    {
        public static string FormatValueForClipboard(this ValueViewModel viewModel)
        {
            // A null view model or empty display yields empty text.
            if (string.IsNullOrEmpty(viewModel?.DisplayedValue))
            {
                return string.Empty;
            }

            if (viewModel is FloatItemViewModel || viewModel is FloatReadonlyItemViewModel
                || viewModel is IntegerItemViewModel || viewModel is IntegerReadonlyItemViewModel
                || viewModel is UIntegerItemViewModel || viewModel is UIntegerReadonlyItemViewModel)
            {
                // Only these numeric views lose every CultureUtils.ThinSpace character; other
                // views are copied as shown.
                return viewModel.DisplayedValue.Replace(CultureUtils.ThinSpace, string.Empty);
            }

            return viewModel.DisplayedValue;
        }
    }
}
