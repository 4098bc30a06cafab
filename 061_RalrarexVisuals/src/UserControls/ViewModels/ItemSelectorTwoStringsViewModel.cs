/*
 * A tree item showing two texts, with the left one held in the base Text and the right one in
 * RightText. The single-argument constructor leaves both unset.
 */
using Ralrarex.Common.PluginInterfaces.AddOn;

namespace Ralrarex.Visuals.UserControls.ViewModels
{
    public class ItemSelectorTwoStringsViewModel : ItemSelectorItemViewModelBase
    {
        public ItemSelectorTwoStringsViewModel(object itemModel, bool filterable = true) : base(itemModel, filterable)
        { }

        public ItemSelectorTwoStringsViewModel(object itemModel, string leftText, string rightText, bool filterable = true) : base(itemModel, filterable)
        {
            Text = leftText;
            RightText = rightText;
        }

        public string RightText { get; set; }
    }
}
