/*
 * Page titled "IODD" for IoddEntryViewModel items, with a white "GIoddFile" icon set once in the
 * constructor through the protected setter. Its SortingIndex of 1 is lower than the parameter
 * page's 2, giving both pages on the same entry a fixed relative order.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces.Pages;
using Ralrarex.Common.Resources;
using Ralrarex.Plugins.AddOns.IoddExplorer.ItemSelector;
using System.Windows.Media;

namespace Ralrarex.Plugins.AddOns.IoddExplorer.Pages
{
    public class IoddDetailsPage : PageBase
    {
        public IoddDetailsPage(ICoreServices coreServices) : base(coreServices)
        {
	        PageIcon = new IconSource("GIoddFile", Brushes.White);
        }

        public override IconSource PageIcon { get; protected set; }

        public override string PageDisplayName => "IODD";
        
        public override int SortingIndex => 1;
        
        public override bool IsAssociatedWithItem(IItemModelContainer item) => item is IoddEntryViewModel;
    }
}
