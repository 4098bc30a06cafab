/*
 * Navigates to an item selector item, given either directly or matched by a predicate. The third
 * overload also receives a function that returns an item's children for use during the match.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Ralrarex.Common.PluginInterfaces.AddOn;

namespace Ralrarex.Visuals.UserControls.ViewModels
{
    public interface IItemSelectorNavigator
    {
        Task NavigateTo(IItemSelectorItemViewModel item);

        Task NavigateTo(Func<IItemSelectorItemViewModel, bool> itemComparer);

        Task NavigateTo(Func<IItemSelectorItemViewModel, bool> itemComparer, 
                        Func<IItemSelectorItemViewModel, IEnumerable<IItemSelectorItemViewModel>> getChildrenFunc);
    }
}
