/*
 * Base for views that pick one state item from a fixed list. The constructor fills Items once, in
 * the given order. Writing SelectedItem goes through SetSelectedItemAsync, which derived classes
 * override to act on the choice. Each call is bracketed by InputHandlingStarted and InputHandled.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Caliburn.Micro;
using MoreLinq;

namespace Ralrarex.Visuals.SensorPlugin.UserControls;

public abstract class StateSelectionViewModelBase : PropertyChangedBase
{
    public string _tooltipText;
    private bool _isEnabled = true;
    private bool _isVisible = true;
    protected IStateItem _selectedItem;

    protected StateSelectionViewModelBase(IEnumerable<IStateItem> states)
    {
        states.ForEach(state => { Items.Add(state); });
    }

    public ObservableCollection<IStateItem> Items { get; } = new();

    public event EventHandler InputHandlingStarted;
    public event EventHandler InputHandled;

    public IStateItem SelectedItem
    {
        get => _selectedItem;
        // The returned task is not awaited, so the setter returns before an overridden
        // asynchronous handler finishes.
        set => SetSelectedItemAsync(value);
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

    //tooltip text
    public string TooltipText
    {
        get => _tooltipText;
        set => Set(ref _tooltipText, value);
    }

    public virtual Task SetSelectedItemAsync(IStateItem value)
    {
        InvokeInputHandlingStarted();

        // The backing field is written directly, so the change is raised under SelectedItem's name
        // explicitly.
        Set(ref _selectedItem, value, nameof(SelectedItem));

        // The tooltip follows the title; a cleared selection clears the tooltip.
        TooltipText = value?.Title;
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
