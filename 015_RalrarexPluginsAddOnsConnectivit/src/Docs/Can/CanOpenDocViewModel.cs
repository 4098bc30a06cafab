/*
 * Documentation view model titled "CANopen" that claims only CanOpenPage items, so the host shows
 * it for that page.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Plugins.AddOns.Connectivity.Pages;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.Can
{
    public class CanOpenDocViewModel : DocViewModelBase
    {
        public CanOpenDocViewModel()
        {
            DisplayName = "CANopen";
        }

        public override bool IsAssociatedWithItem(IAssociableItem item) => item is CanOpenPage;
    }
}
