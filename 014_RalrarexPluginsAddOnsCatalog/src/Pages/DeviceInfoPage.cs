/*
 * Info page that claims only product entry nodes of the catalog selector and keeps the base
 * class's display name; Installer registers it through the IPage scan.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces.Pages;
using Ralrarex.Plugins.AddOns.Catalog.ItemSelector;

namespace Ralrarex.Plugins.AddOns.Catalog.Pages;

public class DeviceInfoPage : InfoPageBase
{
    public DeviceInfoPage(ICoreServices coreServices)
        : base(coreServices)
    {
    }

    public override bool IsAssociatedWithItem(IItemModelContainer item)
    {
        if (item is SelectorEntryViewModel)
        {
            return true;
        }

        return false;
    }
}
