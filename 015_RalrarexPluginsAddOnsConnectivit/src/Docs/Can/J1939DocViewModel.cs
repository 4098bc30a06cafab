/*
 * Documentation view model titled "SAE J1939" that claims only J1939Page items, so it is shown for
 * that page.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Plugins.AddOns.Connectivity.Pages;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.Can
{
    public class J1939DocViewModel : DocViewModelBase
    {
        public J1939DocViewModel()
        {
            DisplayName = "SAE J1939";
        }

        public override bool IsAssociatedWithItem(IAssociableItem item) => item is J1939Page;
    }
}
