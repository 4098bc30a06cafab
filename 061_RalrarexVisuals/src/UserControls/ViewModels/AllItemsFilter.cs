/*
 * An item filter that lets every item through and asks for groupings to be shown, labelled with
 * the name and display name passed in.
 */
using Ralrarex.Common.PluginInterfaces.AddOn;

namespace Ralrarex.Visuals.UserControls.ViewModels
{
    public class AllItemsFilter : IItemFilter<IItemSelectorItemViewModel>
    {
        public AllItemsFilter(string displayName, string name)
        {
            DisplayName = displayName;
            Name = name;
        }

        public string Name { get; }

        public string DisplayName { get; }

        public bool ShowGroupings => true;

        /// <summary>
        /// The argument is never read, so any item, even null, passes.
        /// </summary>
        public bool Filter(IItemSelectorItemViewModel item)
        {
            return true;
        }
    }
}
