/*
 * "Add Devices" page that is never associated with any item, yet it reports itself as the default
 * page for every item, null included.
 */
using System.Windows;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces.Pages;

namespace Ralrarex.Plugins.AddOns.Connectivity.Pages
{
	public class AutoConnectionPage : AddPageBase
	{
		public AutoConnectionPage(ICoreServices coreServices) : base(coreServices)
		{
		}

		public override string PageDisplayName => "Add Devices";

		public override bool IsAssociatedWithItem(IItemModelContainer item)
		{
			return false;
		}

		public override bool IsDefaultForItem(IItemModelContainer item)
		{
			return true;
		}
	}
}
