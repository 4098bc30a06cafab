/*
 * "CAN" add-page at sort index 10, associated only with the ManageConnectionsViewModel item. The
 * Installer gives its connection components the device factories whose tags include Can.
 */
using System.Windows.Media;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces.Pages;
using Ralrarex.Common.Resources;
using Ralrarex.Plugins.AddOns.Connectivity.ItemSelector;

namespace Ralrarex.Plugins.AddOns.Connectivity.Pages
{
	public class CanConnectionPage : AddPageBase
	{
		public CanConnectionPage(ICoreServices coreServices) : base(coreServices)
		{
			PageIcon = new IconSource("GCanLogo", Brushes.White);
		}

		public override int SortingIndex => 10;

		public override string PageDisplayName => "CAN";

		public override bool IsAssociatedWithItem(IItemModelContainer item)
		{
			return item is ManageConnectionsViewModel;
		}
	}
}
