/*
 * Page titled "SAE J1939", sort index 2 and the J1939 logo as its icon, offered for every item
 * whose model is a CAN channel.
 */
using Ralrarex.Common.Devices.Can;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces.Pages;
using Ralrarex.Common.Resources;
using System.Windows.Media;

namespace Ralrarex.Plugins.AddOns.Connectivity.Pages
{
    public class J1939Page : PageBase
    {
        public J1939Page(ICoreServices coreServices) : base(coreServices)
        {
            PageIcon = new IconSource("J1939Logo", Brushes.White);
        }

        public override int SortingIndex => 2;

        public override IconSource PageIcon { get; protected set; }
        public override string PageDisplayName => "SAE J1939";

        public override bool IsAssociatedWithItem(IItemModelContainer item)
        {
            // The null-conditional makes a null item return false instead of throwing.
            return item?.ItemModel is ICanChannel;
        }
    }
}
