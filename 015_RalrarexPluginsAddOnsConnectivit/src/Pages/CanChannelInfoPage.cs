/*
 * Info page for items whose model is an ICanChannel. A null item or a null model fails the
 * null-conditional type test and yields false.
 */
using Ralrarex.Common.Devices.Can;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces.Pages;
using Ralrarex.Common.Resources;

namespace Ralrarex.Plugins.AddOns.Connectivity.Pages
{
	public class CanChannelInfoPage : InfoPageBase
	{
		public CanChannelInfoPage(ICoreServices coreServices) : base(coreServices)
		{
		}

		public override bool IsAssociatedWithItem(IItemModelContainer item)
		{
			return item?.ItemModel is ICanChannel;
		}
	}
}
