/*
 * "Flex" add-page at sort index 6, associated only with the ManageConnectionsViewModel item. The
 * Installer pairs it with the device factories whose tags include Flex.
 */
using System.Windows.Media;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces.Pages;
using Ralrarex.Common.Resources;
using Ralrarex.Plugins.AddOns.Connectivity.ItemSelector;

namespace Ralrarex.Plugins.AddOns.Connectivity.Pages
{
	public class FlexConnectionPage : AddPageBase
	{
		public FlexConnectionPage(ICoreServices coreServices) : base(coreServices)
		{
			PageIcon = new IconSource("GFlex", Brushes.White);
		}

		public override int SortingIndex => 6;

		public override string PageDisplayName => "Flex";

		public override bool IsAssociatedWithItem(IItemModelContainer item)
		{
			return item is ManageConnectionsViewModel;
		}
	}
}
