/*
 * Top-level selector node; unlike categories and entries, it passes false for both base flags, and
 * its text can be bold.
 */
using Ralrarex.Visuals.UserControls.ViewModels;

namespace Ralrarex.Plugins.AddOns.Catalog.ItemSelector;

public class SelectorRootViewModel : ItemSelectorStringViewModel
{
    public SelectorRootViewModel(object itemModel, string name, bool fontWeightBold)
        : base(itemModel, name, false, false)
    {
        FontWeightBold = fontWeightBold;
    }
}
