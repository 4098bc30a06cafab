/*
 * A plain text tree item that also exposes a context menu. The menu collection is created empty
 * once per instance and is never replaced, so callers fill it by adding entries.
 */
using System.Collections.ObjectModel;

namespace Ralrarex.Visuals.UserControls.ViewModels
{
    public class ItemSelectorStringWithContextMenuViewModel : ItemSelectorStringViewModel
    {
        public ItemSelectorStringWithContextMenuViewModel(object itemModel)
            : base(itemModel) { }

        public ItemSelectorStringWithContextMenuViewModel(object itemModel, string text, bool addToolTip = false, bool filterable = true)
            : base(itemModel, text, addToolTip, filterable)
        { }

        public ObservableCollection<ContextMenuItemViewModel> Menu { get; } = new ObservableCollection<ContextMenuItemViewModel>();
    }
}
