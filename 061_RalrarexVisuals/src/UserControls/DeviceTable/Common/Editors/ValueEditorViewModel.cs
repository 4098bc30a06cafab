/*
 * Adds user editing to ValueViewModel. Text typed into DisplayedValue is checked by the subclass's
 * ParseAndValidateValueInternal, and the resulting message is exposed as Error through
 * IDataErrorInfo. A successful parse sets State, raises ValueEntered and re-formats the text, but
 * not while IsEditing is true. When editing ends, valid input is re-formatted and invalid input is
 * dropped by Undo re-reading the variable.
 */
using System.ComponentModel;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.EventHandling;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors.DisplayFormat;

namespace Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors;

public abstract class ValueEditorViewModel : ValueViewModel, IDataErrorInfo
{
    protected readonly PropertyChangedDistributor _pcd;
    private bool _isEditing;

    protected ValueEditorViewModel(
        ISensorVariable variable,
        IDisplayFormatHandler displayFormatHandler = null
    )
        : base(variable, displayFormatHandler)
    {
        _pcd = new PropertyChangedDistributor(this);
        // Runs OnIsEditingChanged whenever the IsEditing property raises its change notification.
        _pcd.Add(nameof(IsEditing), OnIsEditingChanged);
    }

    /// <summary>
    /// Raised after every input that parses successfully, whether typed or loaded from a file.
    /// </summary>
    public event EventHandler ValueEntered;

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

            // Only Empty is promoted before parsing, so even invalid input marks an empty item as
            // changed. Other states change only when the parse succeeds.
            if (State == ItemState.Empty)
            {
                State = ItemState.LocallyChanged;
            }

            // Error is updated before the change notification, so bindings read the new message
            // together with the new text.
            Error = ParseAndValidateValue(_displayedValue, ValueOrigin.UserInput);

            NotifyOfPropertyChange(nameof(DisplayedValue));
        }
    }

    /// <summary>
    /// IDataErrorInfo indexer: only the DisplayedValue column carries the error, and every other
    /// column reports none.
    /// </summary>
    public string this[string columnName] => columnName == nameof(DisplayedValue) ? Error : null;

    public string Error { get; private set; }

    public abstract void Apply();
    protected abstract string ParseAndValidateValueInternal(string value);

    public bool IsEditing
    {
        get => _isEditing;
        set => Set(ref _isEditing, value);
    }

    public override void Dispose()
    {
        base.Dispose();
        _pcd?.Dispose();
    }

    /// <summary>
    /// Discards a local edit by reloading from the variable.
    /// </summary>
    public virtual void Undo()
    {
        UpdateFromVariable();
        if (State == ItemState.Error)
        {
            // If we already have an error, the variable might not signal
            // a value change event, so we have to check again for a valid
            // value.
            Variable.ReadFromDevice();
            UpdateFromVariable();
        }
    }

    public virtual void InitFromFile(string initializer)
    {
        // The validation message is discarded. A parsed value that differs from the device value
        // leaves the item in the LoadedFromFile state.
        ParseAndValidateValue(initializer, ValueOrigin.File);
    }

    protected override void PostUpdateFromDevice()
    {
        base.PostUpdateFromDevice();
        // Re-checks the freshly formatted text after a device update. A null local value clears
        // any error instead of validating empty text.
        Error = IsLocalValueNull() ? null : ParseAndValidateValueInternal(DisplayedValue);
        NotifyOfPropertyChange(nameof(DisplayedValue));
    }

    protected void InvokeValueEntered()
    {
        ValueEntered?.Invoke(this, null);
    }

    protected string ParseAndValidateValue(string value, ValueOrigin origin)
    {
        var message = ParseAndValidateValueInternal(value);

        if (message != null)
        {
            // Do not change state, leave that to the caller
            return message;
        }

        // If the entered value equals the device value, the state follows the variable, for
        // example SyncWithDevice. Otherwise the state is LocallyChanged or LoadedFromFile,
        // depending on origin.
        State = LocalValueEqualsDeviceValue() ? MapState(Variable.State) : MapOriginToChangedState(origin);

        InvokeValueEntered();
        UpdateDisplayedValue();
        return null;
    }

    private void UpdateDisplayedValue()
    {
        // While the user is typing, their text is left untouched. Reformatting happens later, when
        // editing ends.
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

        // With no error, the typed text is replaced by its canonical formatted form. With an
        // error, Undo restores the variable's value.
        if (string.IsNullOrEmpty(Error))
        {
            _displayedValue = GetDisplayedValue();
            NotifyOfPropertyChange(nameof(DisplayedValue));
        }
        else
        {
            Undo();
        }
    }

    /// <summary>
    /// Any origin other than UserInput or File throws.
    /// </summary>
    private static ItemState MapOriginToChangedState(ValueOrigin origin)
    {
        return origin switch
        {
            ValueOrigin.UserInput => ItemState.LocallyChanged,
            ValueOrigin.File => ItemState.LoadedFromFile,
            _ => throw new ArgumentOutOfRangeException(nameof(origin), origin, null),
        };
    }
}
