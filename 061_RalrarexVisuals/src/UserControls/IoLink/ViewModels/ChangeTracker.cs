/*
 * Keeps a live list of the item contexts whose value editors report a local change. Add pairs a
 * context with its editor, checks the editor's current State on the UI thread and then subscribes
 * to its PropertyChanged. Each State change later adds the context to ChangedParameters or takes
 * it out again. Remove and Reset detach those handlers and drop the entries, and they touch the
 * observable collection only through the UI thread.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Ralrarex.Visuals.UserControls.IoLink.ViewModels.Editors;
using Caliburn.Micro;

namespace Ralrarex.Visuals.UserControls.IoLink.ViewModels
{
    public class ChangeTracker : IChangeTracker
    {
        /// <summary>
        /// Holds contexts whose editor is in LocallyChanged state. SyncWithDevice and DefaultValue
        /// take them out again.
        /// </summary>
        public ObservableCollection<ItemContext> ChangedParameters { get; set; } = new ObservableCollection<ItemContext>();

        /// <summary>
        /// Maps each context to its editor. ProcessStateChange searches it in reverse, by editor,
        /// and Remove/Reset use it to find the handler to detach.
        /// </summary>
        private readonly Dictionary<ItemContext, ValueViewModel> _tracked = new Dictionary<ItemContext, ValueViewModel>();

        public async Task Add(ItemContext name, ValueViewModel valueEditor)
        {
            // A second Add with the same context is ignored, so the first editor stays and no
            // second handler is attached.
            if (_tracked.ContainsKey(name)) return;
            // Stored before the state check because ProcessStateChange finds the context through
            // this dictionary.
            _tracked.Add(name, valueEditor);

            await Execute.OnUIThreadAsync(() => ProcessStateChange(valueEditor));
            // Subscribed only after the initial state has been applied.
            valueEditor.PropertyChanged += ValueEditor_PropertyChanged;
        }

        public async Task Remove(ItemContext name)
        {
            if (!_tracked.ContainsKey(name)) return;

            // Detached before anything awaits, so no further State change from this editor reaches
            // the tracker.
            _tracked[name].PropertyChanged -= ValueEditor_PropertyChanged;

            if (ChangedParameters.Contains(name))
            {
                await Execute.OnUIThreadAsync(() =>
                {
                    ChangedParameters.Remove(name);
                    return Task.CompletedTask;
                });
            }
            _tracked.Remove(name);
        }

        public async Task Reset()
        {
            // Every handler is detached before the map is cleared, otherwise editors would keep
            // calling into the tracker.
            foreach (var tracked in _tracked)
            {
                tracked.Value.PropertyChanged -= ValueEditor_PropertyChanged;
            }
            _tracked.Clear();

            await Execute.OnUIThreadAsync(() =>
            {
                ChangedParameters.Clear();
                return Task.CompletedTask;
            });
        }

        private void ValueEditor_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only State changes matter; all other property notifications are ignored.
            if (e.PropertyName != nameof(ValueViewModel.State)) return;
            if (!(sender is ValueViewModel valueViewModel)) return;
            ProcessStateChange(valueViewModel);
        }

        private Task ProcessStateChange(ValueViewModel valueViewModel)
        {
            // Reverse lookup by editor reference, linear in the number of tracked pairs.
            var key = _tracked.FirstOrDefault(pair => pair.Value == valueViewModel);
            // For example, an editor moving to LocallyChanged appends its context once; the
            // Contains check keeps duplicates out.
            if (valueViewModel.State == ItemState.LocallyChanged && !ChangedParameters.Contains(key.Key))
            {
                ChangedParameters.Add(key.Key);
            }
            if (valueViewModel.State == ItemState.SyncWithDevice && ChangedParameters.Contains(key.Key))
            {
                ChangedParameters.Remove(key.Key);
            }
            if (valueViewModel.State == ItemState.SyncWithDevice
                && ChangedParameters.Contains(key.Key))
            {
                ChangedParameters.Remove(key.Key);
            }
            // Any state other than LocallyChanged, SyncWithDevice and DefaultValue leaves
            // membership unchanged.
            if (valueViewModel.State == ItemState.DefaultValue && ChangedParameters.Contains(key.Key))
            {
                ChangedParameters.Remove(key.Key);
            }
            // Returns a completed task so the method can be handed to Execute.OnUIThreadAsync.
            return Task.CompletedTask;
        }
    }
}
