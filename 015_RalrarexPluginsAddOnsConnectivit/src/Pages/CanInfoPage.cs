/*
 * Info page associated with an item only when the container itself, not its model, is a
 * CanDeviceViewModel. A null item yields false.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces.Pages;
using Ralrarex.Common.Resources;
using Ralrarex.Plugins.AddOns.Connectivity.ItemSelector.Devices;

namespace Ralrarex.Plugins.AddOns.Connectivity.Pages
{
	public class CanInfoPage : InfoPageBase
	{
		public CanInfoPage(ICoreServices coreServices) : base(coreServices)
		{
		}

		public override bool IsAssociatedWithItem(IItemModelContainer item)
		{
			return item is CanDeviceViewModel;
		}
	}
}
