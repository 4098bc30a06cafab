/*
 * "Topology View Options" page with a settings icon, tied to the connected-devices tree node.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces.Pages;
using Ralrarex.Common.Resources;
using Ralrarex.Plugins.AddOns.Connectivity.ItemSelector;
using System.Windows.Media;

namespace Ralrarex.Plugins.AddOns.Connectivity.Pages
{
    public class TopologyConfigurationPage : PageBase
    {
        public TopologyConfigurationPage(ICoreServices coreServices) : base(coreServices)
        {
            PageIcon = new IconSource("GSettings", Brushes.White);
        }

        public override string PageDisplayName => "Topology View Options";

        public override bool IsAssociatedWithItem(IItemModelContainer item)
        {
            // Matches only when the container itself is a ConnectedDevicesItem, not its device
            // children.
            return item is ConnectedDevicesItem;
        }
    }
}
