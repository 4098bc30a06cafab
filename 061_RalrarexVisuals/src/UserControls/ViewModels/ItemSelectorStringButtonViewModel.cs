/*
 * A text tree item that can carry an action button. Pressing the button hands the item and its
 * configured page type to the caller-supplied action. The page display name comes from asking the
 * page manager for the pages that belong to this item.
 */
using Ralrarex.Common.App;
using Ralrarex.Common.PluginInterfaces.Pages;
using Ralrarex.Common.Utils;
using System;
using System.Linq;
using System.Threading.Tasks;
using Ralrarex.Common.PluginInterfaces.AddOn;

namespace Ralrarex.Visuals.UserControls.ViewModels
{
    public class ItemSelectorStringButtonViewModel : ItemSelectorItemViewModelBase
    {
        private readonly Func<ItemSelectorStringButtonViewModel, Type, Task> _buttonAction;
        private readonly IPageManager _pageManager;
        private readonly Type _pageType;

        private bool _showTreeIconButton = true;

        public ItemSelectorStringButtonViewModel(
            object itemModel, string text, bool fontWeightBold,
            Func<ItemSelectorStringButtonViewModel, Type, Task> buttonAction, Type pageType, IPageManager pageManager,
            bool filterable = true)
            : base(itemModel, filterable)
        {
            _buttonAction = buttonAction;
            _pageType = pageType;
            _pageManager = pageManager;

            Text = text;
            FontWeightBold = fontWeightBold;
            // Without an action the tree icon button starts hidden. ShowTreeIconButton can still
            // be set to true later, but pressing then does nothing because ButtonPressed returns
            // early.
            if (_buttonAction == null)
                _showTreeIconButton = false;
        }


        public string ButtonPressedPageDisplayName
        {
            get
            {
                var item = _pageManager?.GetPagesForItem(this)?.ToList();
                if (!item.IsNullOrEmpty())
                    return item.LastOrDefault(p => p.GetType() == _pageType)?.PageDisplayName;

                return string.Empty;
            }
        }

        public bool ShowTreeIconButton
        {
            get => _showTreeIconButton;
            set
            {
                _showTreeIconButton = value;
                NotifyOfPropertyChange(() => ShowTreeIconButton);
            }
        }

        /// <summary>
        /// This is async void so a view can bind to it as an action; code that must wait for
        /// completion should call ButtonPressed instead.
        /// </summary>
        public async void ButtonPressedHandler()
        {
            await ButtonPressed();
        }

        public async Task ButtonPressed()
        {
            if (_buttonAction == null)
                return;

            await _buttonAction(this, _pageType);
        }
    }
}
