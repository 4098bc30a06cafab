/*
 * Tree node in an item selector: it holds a model, a display text, a settable category, expansion
 * and selection flags, and bindable children. AddChild appends a child, while AddChildSorted
 * places one using an isBefore predicate; both return an item view model. Filter narrows the node
 * by search text.
 */
using Caliburn.Micro;

namespace Ralrarex.Common.PluginInterfaces.AddOn
{
    public interface IItemSelectorItemViewModel : IItemModelContainer
    {
        bool Filterable { get; }
        bool IsExpanded { get; set; }
        bool IsSelected { get; set; }
        bool VisibleChildOrSelf { get; }
        string Text { get; }
        string Category { get; set; }

        BindableCollection<IItemSelectorItemViewModel> Children { get; }

        IItemSelectorItemViewModel AddChild(IItemSelectorItemViewModel child);

        IItemSelectorItemViewModel AddChildSorted(
            IItemSelectorItemViewModel child,
            System.Func<IItemSelectorItemViewModel, IItemSelectorItemViewModel, bool> isBefore);

        void Filter(string searchText);
        void ShowAllUnmatchedDescendants();
    }
}
