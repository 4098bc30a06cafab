/*
 * A change tracker that records nothing. Add, Remove and Reset return completed tasks without
 * touching ChangedParameters, so the collection stays empty unless it is replaced through its
 * setter.
 */
namespace Ralrarex.Visuals.UserControls.IoLink.ViewModels
{
    using System.Collections.ObjectModel;
    using System.Threading.Tasks;

    public class NullChangeTracker : IChangeTracker
    {
        public ObservableCollection<ItemContext> ChangedParameters { get; set; } = new ObservableCollection<ItemContext>();

        public Task Add(ItemContext name, Editors.ValueViewModel valueEditor)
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
