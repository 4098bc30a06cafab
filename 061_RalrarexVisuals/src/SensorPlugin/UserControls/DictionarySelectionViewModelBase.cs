/*
 * Holds a list of title-and-value items built from a dictionary, along with a selected item. It
 * raises InputHandlingStarted and InputHandled around each selection change. The SelectedItem
 * setter routes through the virtual SetSelectedItemAsync, so subclasses can add work between the
 * two events.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Caliburn.Micro;
using MoreLinq;

namespace Ralrarex.Visuals.SensorPlugin.UserControls;

public abstract class DictionarySelectionViewModelBase : PropertyChangedBase
{
    private bool _isEnabled = true;
    private bool _isVisible = true;
    protected IDictionaryStateItem _selectedItem;

    protected DictionarySelectionViewModelBase(Dictionary<string, object> states)
    {
        states.ForEach(state => Items.Add(new DictionaryStateItem(state)));
    }

    public event EventHandler InputHandlingStarted;

    public event EventHandler InputHandled;

    public ObservableCollection<IDictionaryStateItem> Items { get; } = [];

    public IDictionaryStateItem SelectedItem
    {
        get => _selectedItem;
        // The returned task is discarded, so the setter returns before any awaited work in an
        // override finishes, and InputHandled fires later.
        set => _ = SetSelectedItemAsync(value);
    }

    public bool IsEnabled
    {
        get => _isEnabled;
        set => Set(ref _isEnabled, value);
    }

    public bool IsVisible
    {
        get => _isVisible;
        set => Set(ref _isVisible, value);
    }

    public virtual Task SetSelectedItemAsync(IDictionaryStateItem value)
    {
        InvokeInputHandlingStarted();
        // The base version only stores the value and notifies; whether the value changed is
        // ignored.
        _ = Set(ref _selectedItem, value, nameof(SelectedItem));
        InvokeInputHandled();
        return Task.CompletedTask;
    }

    protected void InvokeInputHandlingStarted()
    {
        InputHandlingStarted?.Invoke(this, EventArgs.Empty);
    }

    protected void InvokeInputHandled()
    {
        InputHandled?.Invoke(this, EventArgs.Empty);
    }
}
