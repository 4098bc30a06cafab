/*
 * Same selection base as StateSelectionViewModelBase, but Items holds image items paired by title
 * with the given states. Each state title is compared, culture-sensitively, with every image
 * item's title, and each match is added, so Items follows the order of the states. An image
 * matched by two states appears twice, and a state without a matching image contributes nothing.
 * Selection changes run through SetSelectedItemAsync between InputHandlingStarted and
 * InputHandled.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Caliburn.Micro;

namespace Ralrarex.Visuals.SensorPlugin.UserControls;

public abstract class StateSelectionWithImageViewModelBase : PropertyChangedBase
{
    protected IStateItem _selectedItem;
    private bool _isEnabled = true;
    private bool _isVisible = true;


    protected StateSelectionWithImageViewModelBase(IEnumerable<IStateItem> states, IEnumerable<IStateItemWithImage> statesWithImages)
    {
        // If either sequence is null, Items stays empty.
        if (states == null)
        {
            return;
        }
        if (statesWithImages == null)
        {
            return;
        }

        // The image items are listed once, so the inner loop can walk them again for every state.
        var imageItems = statesWithImages.ToList();
        foreach (var stateItem in states)
        {
            foreach (var imageItem in imageItems)
            {
                if (stateItem.Title.Equals(imageItem.Title, StringComparison.CurrentCulture))
                    Items.Add(imageItem);
            }
        }
    }

    public ObservableCollection<IStateItemWithImage> Items { get; } = new();

    public event EventHandler InputHandlingStarted;
    public event EventHandler InputHandled;

    public IStateItem SelectedItem
    {
        get => _selectedItem;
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

    public virtual Task SetSelectedItemAsync(IStateItem value)
    {
        InvokeInputHandlingStarted();

        Set(ref _selectedItem, value, nameof(SelectedItem));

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
