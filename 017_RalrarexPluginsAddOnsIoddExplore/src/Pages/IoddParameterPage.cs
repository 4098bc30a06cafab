/*
 * Page titled "Parameter Sets" for IoddEntryViewModel items, with a white "GSettings" icon set
 * once in the constructor. Its SortingIndex of 2 is one above the details page's, so the two pages
 * shown for the same entry keep a fixed relative order.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces.Pages;
using Ralrarex.Common.Resources;
using Ralrarex.Plugins.AddOns.IoddExplorer.ItemSelector;
using System.Windows.Media;

namespace Ralrarex.Plugins.AddOns.IoddExplorer.Pages
{
    public class IoddParameterPage : PageBase
    {
        public IoddParameterPage(ICoreServices coreServices) : base(coreServices)
        {
            PageIcon = new IconSource("GSettings", Brushes.White);
        }

        public override IconSource PageIcon { get; protected set; }

        public override string PageDisplayName => "Parameter Sets";
        
        public override int SortingIndex => 2;

        public override bool IsAssociatedWithItem(IItemModelContainer item) => item is IoddEntryViewModel;

    }
}
