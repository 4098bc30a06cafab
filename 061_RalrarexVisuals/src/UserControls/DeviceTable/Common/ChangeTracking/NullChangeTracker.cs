/*
 * A change tracker that records nothing. Every operation returns an already completed task, and
 * ChangedParameters starts out as an empty collection.
 */
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Ralrarex.Visuals.UserControls.DeviceTable.Common.Editors;

namespace Ralrarex.Visuals.UserControls.DeviceTable.Common.ChangeTracking
{
    public class NullChangeTracker : IChangeTracker
    {
        public ObservableCollection<ItemContext> ChangedParameters { get; set; } = new();

        public Task Add(ItemContext name, ValueViewModel valueEditor)
        {
            return Task.CompletedTask;
        }

        public Task Remove(ItemContext name)
        {
            return Task.CompletedTask;
        }

        public Task Reset()
        {
            return Task.CompletedTask;
        }
    }
}
