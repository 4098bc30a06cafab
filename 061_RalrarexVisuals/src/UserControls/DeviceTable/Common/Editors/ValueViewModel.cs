/*
 * Base view model that shows one sensor variable's value in a device table. On ValueChanged it
 * re-reads through subclass hooks, re-formats and recomputes State. On StateChanged it recomputes
 * only State. When the format handler supports several formats, it exposes them and forwards the
 * selected format to the handler. Subclasses hold the local value and must call Initialize after
 * their own fields are set.
 */
using System.Collections.ObjectModel;
using Ralrarex.Common;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Import.DataItem;
using Ralrarex.Common.MetaData;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors.DisplayFormat;
using Caliburn.Micro;
using MoreLinq.Extensions;

namespace Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors;

public abstract class ValueViewModel : PropertyChangedBase, IDisposable
{
    /// <summary>
    /// Filled once by Initialize, and only when the handler is a multi-format handler.
    /// </summary>
    public ObservableCollection<Ralrarex.Common.MetaData.DisplayFormat> AvailableFormats { get; } =
        new ObservableCollection<Ralrarex.Common.MetaData.DisplayFormat>();

    /// <summary>
    /// Null when there is no variable.
    /// </summary>
    protected readonly List<ISingleValue> _singleValues;
    protected readonly ISensorVariable Variable;
    protected string _displayedValue = string.Empty;
    private Ralrarex.Common.MetaData.DisplayFormat _selectedFormat;
    protected ItemState _state;
    protected string _stateDescription;
    private string _unit;

    protected ValueViewModel(
        ISensorVariable variable,
        IDisplayFormatHandler displayFormatHandler = null
    )
    {
        // Runs before Variable is assigned, so the description reflects the default _state value.
        _stateDescription = GetStateDescription(_state);
        Variable = variable;
        DisplayFormatHandler = displayFormatHandler;
        _singleValues = variable?.Item.GetSingleValues().ToList();

        if (variable != null)
        {
            // Subscriptions are removed in Dispose; without that call the variable keeps this view
            // model alive.
            Variable.ValueChanged += Variable_ValueChanged;
            Variable.StateChanged += Variable_StateChanged;
        }
    }

    public string Unit
    {
        get => _unit;
        set
        {
            Set(ref _unit, value);
            NotifyOfPropertyChange(nameof(ShowUnit));
        }
    }

    /// <summary>
    /// The unit is hidden when the displayed text is an explicitly named single value, since a name
    /// is not a number with a unit.
    /// </summary>
    public bool ShowUnit => !Unit.IsNullOrEmpty() && !SelectedValueHasExplicitName();

    public ItemState State
    {
        get => _state;
        protected set
        {
            if (_state != value)
            {
                _state = value;
                NotifyOfPropertyChange(nameof(State));
                // The description is recomputed only on a real state change; setting the same
                // state raises no notifications.
                StateDescription = GetStateDescription(value);
            }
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
        // The setter does nothing, so the base view model is read-only; ValueEditorViewModel
        // overrides it to accept input.
        set { }
    }

    public Ralrarex.Common.MetaData.DisplayFormat SelectedFormat
    {
        get => _selectedFormat;
        set
        {
            // Set returns false when the value is unchanged, so nothing is re-rendered.
            if (!Set(ref _selectedFormat, value))
            {
                return;
            }

            // Only a multi-format handler tracks a selection; a single handler has no format to
            // switch.
            if (DisplayFormatHandler is IMultiDisplayFormatHandler multiFormatHandler)
            {
                multiFormatHandler.SetSelectedFormat(value);
            }

            _displayedValue = GetDisplayedValue();
            NotifyOfPropertyChange(nameof(DisplayedValue));
            // ShowUnit is notified because the new text may start or stop matching a named single
            // value.
            NotifyOfPropertyChange(nameof(ShowUnit));
        }
    }

    public IDisplayFormatHandler DisplayFormatHandler { get; }

    protected abstract bool IsLocalValueNull();
    protected abstract bool LocalValueEqualsDeviceValue();
    protected abstract string GetDisplayedValue();

    protected abstract void ReadFromVariableInternal();

    /// <summary>
    /// Subclasses overriding this must call the base method so the event handlers are removed.
    /// </summary>
    public virtual void Dispose()
    {
        if (Variable != null)
        {
            Variable.ValueChanged -= Variable_ValueChanged;
            Variable.StateChanged -= Variable_StateChanged;
        }
    }

    /// <summary>
    /// The order matters: the local value is read, then formatted, then State is set, then bindings
    /// are notified. PostUpdateFromDevice runs last so editor subclasses validate the text just
    /// produced.
    /// </summary>
    public void UpdateFromVariable()
    {
        ReadFromVariableInternal();
        _displayedValue = GetDisplayedValue();
        UpdateState();
        NotifyOfPropertyChange(nameof(DisplayedValue));
        NotifyOfPropertyChange(nameof(ShowUnit));
        PostUpdateFromDevice();
    }

    protected bool SelectedValueHasExplicitName()
    {
        // Matches by displayed text, so this is true only when a named value is currently shown.
        var matching = _singleValues.FirstOrDefault(x => x.Name.Equals(DisplayedValue));
        return matching?.IsNameExplicitlySet == true;
    }

    protected virtual void PostUpdateFromDevice() { }

    /// <summary>
    /// Formats are loaded first so the handler's current selection is known before the first value
    /// is formatted.
    /// </summary>
    protected void Initialize()
    {
        InitAvailableFormats();
        UpdateFromVariable();
    }

    protected void UpdateState()
    {
        if (Variable != null)
        {
            State = MapState(Variable.State);
        }
    }

    /// <summary>
    /// Variable states map one-to-one onto item states, and any other state type throws.
    /// LoadedFromFile is never produced here.
    /// </summary>
    protected ItemState MapState(IVariableState variableState)
    {
        return variableState.Type switch
        {
            VariableState.Unknown => ItemState.Empty,
            VariableState.DefaultValue => ItemState.DefaultValue,
            VariableState.SyncWithDevice => ItemState.SyncWithDevice,
            VariableState.LocallyChanged => ItemState.LocallyChanged,
            VariableState.Error => ItemState.Error,
            _ => throw new ArgumentOutOfRangeException(nameof(variableState), variableState, null),
        };
    }

    private void InitAvailableFormats()
    {
        if (DisplayFormatHandler is not IMultiDisplayFormatHandler multiFormatHandler)
        {
            return;
        }

        multiFormatHandler.AvailableFormats.ForEach(AvailableFormats.Add);
        // The field is assigned directly, bypassing the setter, so the handler's own selection is
        // not sent back to it and no notification fires.
        _selectedFormat = multiFormatHandler.SelectedFormat;
    }

    /// <summary>
    /// A state change alone recomputes only State; the value and text are not re-read.
    /// </summary>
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
        return itemState switch
        {
            ItemState.Empty => "No value",
            ItemState.DefaultValue => "Default value",
            ItemState.SyncWithDevice => "Sync with device",
            ItemState.LocallyChanged => "Local change",
            ItemState.LoadedFromFile => "Loaded from file",
            ItemState.Error =>
                Variable?.State is IVariableErrorState es
                    ? "Error: " + es.ErrorText.TrimEnd()
                    : "Error reading / writing value",
            _ => "No value",
        };
    }
}
