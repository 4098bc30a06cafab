/*
 * Direct-connection add-page at sort index 8, associated only with the ManageConnectionsViewModel
 * item. The Installer gives its connection components the device factories whose tags include
 * Direct.
 */
using System.Windows.Media;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces.Pages;
using Ralrarex.Common.Resources;
using Ralrarex.Plugins.AddOns.Connectivity.ItemSelector;

namespace Ralrarex.Plugins.AddOns.Connectivity.Pages
{
	public class DirectConnectionPage : AddPageBase
	{
		public DirectConnectionPage(ICoreServices coreServices) : base(coreServices)
		{
			PageIcon = new IconSource("GLorsavoDirect", Brushes.White);
		}

		public override int SortingIndex => 8;

		public override string PageDisplayName => "Lorsavo direct";

		public override bool IsAssociatedWithItem(IItemModelContainer item)
		{
			return item is ManageConnectionsViewModel;
		}
	}
}
