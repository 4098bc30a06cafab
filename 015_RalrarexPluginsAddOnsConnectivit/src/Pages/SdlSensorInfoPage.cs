/*
 * Info page for SDL sensor items; it is associated only when the item container itself is an
 * SdlSensorViewModel, with the rest from InfoPageBase.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces.Pages;
using Ralrarex.Plugins.AddOns.Connectivity.ItemSelector.Devices;

namespace Ralrarex.Plugins.AddOns.Connectivity.Pages
{
    public class SdlSensorInfoPage : InfoPageBase
    {
        public SdlSensorInfoPage(ICoreServices coreServices) : base(coreServices)
        {
        }

        public override bool IsAssociatedWithItem(IItemModelContainer item)
        {
            return item is SdlSensorViewModel;
        }
    }
}
