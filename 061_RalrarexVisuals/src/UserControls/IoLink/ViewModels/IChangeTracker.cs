/*
 * An asynchronous contract that keeps an observable list of changed parameters keyed by
 * ItemContext. It adds an entry together with its value editor, removes one, and resets.
 */
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Ralrarex.Visuals.UserControls.IoLink.ViewModels.Editors;

namespace Ralrarex.Visuals.UserControls.IoLink.ViewModels
{
    public interface IChangeTracker
    {
        ObservableCollection<ItemContext> ChangedParameters { get; set; }
        Task Add(ItemContext name, ValueViewModel valueEditor);
        Task Remove(ItemContext name);
        Task Reset();
    }

}
