/*
 * A plain text tree item. The text constructor can reuse the same text as its tooltip, while the
 * one-argument constructor leaves the text unset and keeps the base class's default filterability.
 */
using Ralrarex.Common.PluginInterfaces.AddOn;

namespace Ralrarex.Visuals.UserControls.ViewModels
{
    public class ItemSelectorStringViewModel : ItemSelectorItemViewModelBase
    {
        public ItemSelectorStringViewModel(object itemModel)
            : base(itemModel) { }

        public ItemSelectorStringViewModel(object itemModel, string text, bool addToolTip = false, bool filterable = true)
            : base(itemModel, filterable)
        {
            Text = text;

            if (addToolTip)
                ToolTipText = text;
        }
    }
}
