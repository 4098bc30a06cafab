/*
 * Selector node for one product, shown by name, whose extended filter also matches on the article
 * number.
 */
using System;
using Ralrarex.Plugins.AddOns.Catalog.Lorsavo;
using Ralrarex.Visuals.UserControls.ViewModels;

namespace Ralrarex.Plugins.AddOns.Catalog.ItemSelector;

public class SelectorEntryViewModel : ItemSelectorStringViewModel
{
    public SelectorEntryViewModel(ProductInfo entry)
        : base(entry, entry?.Name, true, true)
    {
        ExtendedFilter = MatchesArticleNumber;
    }

    public ProductInfo Item => ItemModel as ProductInfo;

    /// <summary>
    /// Case-insensitive substring test, so filter "12a" matches article number "X-12A-5"; an empty
    /// filter or a missing article number gives false.
    /// </summary>
    private bool MatchesArticleNumber(string filterText)
    {
        if (string.IsNullOrEmpty(filterText))
        {
            return false;
        }

        var articleNumber = Item?.GetArticleNumber();

        return articleNumber != null && articleNumber.ToLower().Contains(filterText.ToLower());
    }
}
