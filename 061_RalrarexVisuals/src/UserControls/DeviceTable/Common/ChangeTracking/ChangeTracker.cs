/*
 * Keeps a list of the item contexts whose editors are in the LocallyChanged state. Add stores an
 * editor under its context, classifies the editor's current State on the UI thread and then
 * subscribes to PropertyChanged. Each later "State" notification runs the same classification:
 * LocallyChanged adds the key to ChangedParameters, while SyncWithDevice, Other and DefaultValue
 * remove it. Remove and Reset unsubscribe the editors and drop their keys from both the dictionary
 * and the observable list, changing the list on the UI thread.
 */
using System.Collections.Concurrent;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors;

using Caliburn.Micro;

namespace Ralrarex.Visuals.UserControls.DeviceTable.Common.ChangeTracking;

public class ChangeTracker : IChangeTracker
{
    private readonly ConcurrentDictionary<ItemContext, ValueViewModel> _tracked = new ();

    public ObservableCollection<ItemContext> ChangedParameters { get; set; } = [];

    public async Task Add(ItemContext name, ValueViewModel valueEditor)
    {
        // A second Add for a context that is already tracked does nothing: the first editor stays
        // and no second handler is attached.
        if (!_tracked.ContainsKey(name))
        {
            _tracked.TryAdd(name, valueEditor);
            // The current state is classified before subscribing, so an editor that is already
            // LocallyChanged shows up in the list at once.
            await Execute.OnUIThreadAsync(() => ProcessStateChange(valueEditor));
            valueEditor.PropertyChanged += ValueEditor_PropertyChanged;
        }
    }

    public async Task Remove(ItemContext name)
    {
        if (_tracked.TryGetValue(name, out var valueEditor))
        {
            valueEditor.PropertyChanged -= ValueEditor_PropertyChanged;

            if (ChangedParameters.Contains(name))
            {
                await Execute.OnUIThreadAsync(() =>
                                              {
                                                  ChangedParameters.Remove(name);
                                                  return Task.CompletedTask;
                                              });
            }

            // The dictionary entry is removed only after the list update has finished.
            _tracked.TryRemove(name, out _);
        }
    }

    public async Task Reset()
    {
        foreach (var item in _tracked)
        {
            item.Value.PropertyChanged -= ValueEditor_PropertyChanged;
        }

        _tracked.Clear();

        await Execute.OnUIThreadAsync(() =>
                                      {
                                          ChangedParameters.Clear();
                                          return Task.CompletedTask;
                                      });
    }

    private void ValueEditor_PropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        if (e.PropertyName == "State" && sender is ValueViewModel vm)
        {
            ProcessStateChange(vm);
        }
    }

    private Task ProcessStateChange(ValueViewModel valueViewModel)
    {
        // The key is found by scanning the values, so the cost grows with the number of tracked
        // editors. For an editor that is no longer tracked, the pair and its key are the type
        // defaults.
        var trackedPair = _tracked.FirstOrDefault(pair => pair.Value == valueViewModel);

        if (valueViewModel.State == ItemState.LocallyChanged && !ChangedParameters.Contains(trackedPair.Key))
        {
            ChangedParameters.Add(trackedPair.Key);
        }

        if (valueViewModel.State == ItemState.SyncWithDevice && ChangedParameters.Contains(trackedPair.Key))
        {
            ChangedParameters.Remove(trackedPair.Key);
        }

        if (valueViewModel.State == ItemState.Other && ChangedParameters.Contains(trackedPair.Key))
        {
            ChangedParameters.Remove(trackedPair.Key);
        }

        if (valueViewModel.State == ItemState.DefaultValue && ChangedParameters.Contains(trackedPair.Key))
        {
            ChangedParameters.Remove(trackedPair.Key);
        }

        return Task.CompletedTask;
    }
}
