/*
 * Button entry for an item selector that passes its IODD manager, label, bold flag, click action,
 * target page type and page manager to the base class, always with false as the last argument.
 */
using Ralrarex.Common.App;
using Ralrarex.Common.Import.IoLink;
using Ralrarex.Visuals.UserControls.ViewModels;
using System;
using System.Threading.Tasks;

namespace Ralrarex.Plugins.AddOns.IoddExplorer.ItemSelector
{
    public class AddIoddsViewModel : ItemSelectorStringButtonViewModel
    {
        public AddIoddsViewModel(IIoddManager ioddManager, string text,
            bool fontWeightBold, Func<ItemSelectorStringButtonViewModel, Type, Task> buttonAction, Type pageType,
            IPageManager pageManager) : base(ioddManager, text, fontWeightBold, 
            buttonAction, pageType, pageManager, false)
        {
            
        }
    }
}
