/*
 * Finds an item in the attached item selector and asks that selector to select it. When no
 * selector is attached or nothing matches, it does nothing and returns a completed task, so
 * callers can always await the result. The three overloads differ only in how the candidate is
 * found: an item passed directly, the first match in the selector's own selectable-item
 * enumeration, or the first match in a walk over every root and its descendants.
 */
using Ralrarex.Common.PluginInterfaces.AddOn;
using Caliburn.Micro;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ralrarex.Common.Utils;

namespace Ralrarex.Visuals.UserControls.ViewModels
{
    public interface IItemSelectorNavigator
    {
        IItemSelector ItemSelector { get; set; }

        Task NavigateTo(IItemSelectorItemViewModel item);

        Task NavigateTo(Func<IItemSelectorItemViewModel, bool> itemComparer);

        Task NavigateTo(Func<IItemSelectorItemViewModel, bool> itemComparer,
            Func<IItemSelectorItemViewModel, IEnumerable<IItemSelectorItemViewModel>> getChildrenFunc);
    }

    public class ItemSelectorNavigator : IItemSelectorNavigator, ICurrentItemSelector
    {
        public IItemSelector ItemSelector { get; set; }

        public Task NavigateTo(IItemSelectorItemViewModel item)
        {
            // With no selector the null-conditional yields null and the coalesce substitutes a
            // completed task; the item itself is passed on unchecked.
            return ItemSelector?.SelectItem(item) ?? Task.CompletedTask;
        }

        public Task NavigateTo(Func<IItemSelectorItemViewModel, bool> itemComparer)
        {
            if (ItemSelector is null)
                return Task.CompletedTask;

            // FirstOrDefault takes the earliest match in enumeration order, so when several items
            // satisfy itemComparer only the first is selected.
            var item = ItemSelector.EnumSelectableItems().FirstOrDefault(itemComparer);
            return item is null ? Task.CompletedTask : ItemSelector.SelectItem(item);
        }

        public Task NavigateTo(Func<IItemSelectorItemViewModel, bool> itemComparer,
            Func<IItemSelectorItemViewModel, IEnumerable<IItemSelectorItemViewModel>> getChildrenFunc)
        {
            if (ItemSelector is null)
                return Task.CompletedTask;

            // Children come from getChildrenFunc rather than from the selector's own enumeration,
            // so the caller decides which nodes are reachable.
            var item = ItemSelector.Items.SelectMany(x => x.GetSelfAndDescendants(getChildrenFunc)) // iterate all nodes
                .FirstOrDefault(itemComparer);

            return item is null ? Task.CompletedTask : ItemSelector.SelectItem(item);
        }
    }
}
