/*
 * An item filter that keeps only items whose Category equals the category given at construction,
 * and turns groupings off while it is active.
 */
using Ralrarex.Common.PluginInterfaces.AddOn;

namespace Ralrarex.Visuals.UserControls.ViewModels
{
    public class CategoryItemFilter : IItemFilter<IItemSelectorItemViewModel>
    {
        private readonly string _category;

        public CategoryItemFilter(string category, string name = null, string displayName = null)
        {
            _category = category;
            // Both names fall back to the category, so new CategoryItemFilter("Tools") has Name
            // and DisplayName "Tools".
            Name = name ?? category;
            DisplayName = displayName ?? category;
        }

        public string Name { get; }

        public string DisplayName { get; }

        public bool ShowGroupings => false;

        public bool Filter(IItemSelectorItemViewModel item)
        {
            // Ordinal, case-sensitive string comparison; a null category matches only items whose
            // Category is null.
            return item.Category == _category;
        }
    }
}
