/*
 * Info page titled "Vendor Info" for VendorNodeViewModel items; the using directive inside the
 * namespace resolves ItemSelector against the enclosing plugin namespace.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces.Pages;

namespace Ralrarex.Plugins.AddOns.IoddExplorer.Pages
{
    using ItemSelector;

    public class IoddsInfoPage : InfoPageBase
    {
        public IoddsInfoPage(ICoreServices coreServices) : base(coreServices)
        {
        }

        public override string PageDisplayName => "Vendor Info";

        public override bool IsAssociatedWithItem(IItemModelContainer item) => item is VendorNodeViewModel;
    }
}
