/*
 * A tree button labelled with Title that passes its action, page type and page manager to the base
 * button view model.
 */
using System;
using System.Threading.Tasks;
using Ralrarex.Visuals.UserControls.ViewModels;
using Ralrarex.Common.App;

namespace Ralrarex.Plugins.AddOns.Connectivity.ItemSelector
{
    public class ManageConnectionsViewModel : ItemSelectorStringButtonViewModel
    {
        /// <summary>
        /// Also the text shown on the button itself.
        /// </summary>
        public const string Title = "Manage connections";

        public ManageConnectionsViewModel(object itemModel, Func<ItemSelectorStringButtonViewModel, Type, Task> buttonAction, Type pageType, IPageManager pageManager)
            : base(itemModel, Title, true, buttonAction, pageType, pageManager, false)
        {
        }
    }
}
