/*
 * "IO-Link" add-page at sort index 4, associated only with the ManageConnectionsViewModel item.
 * The Installer gives its connection components the device factories whose tags include IoLink.
 */
using System.Windows.Media;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces.Pages;
using Ralrarex.Common.Resources;
using Ralrarex.Plugins.AddOns.Connectivity.ItemSelector;

namespace Ralrarex.Plugins.AddOns.Connectivity.Pages
{
	public class IoLinkConnectionPage : AddPageBase
	{
		public IoLinkConnectionPage(ICoreServices coreServices) : base(coreServices)
		{
			PageIcon = new IconSource("GIoLink", Brushes.White);
		}

		public override int SortingIndex => 4;

		public override string PageDisplayName => "IO-Link";

		public override bool IsAssociatedWithItem(IItemModelContainer item)
		{
			return item is ManageConnectionsViewModel;
		}
	}
}
