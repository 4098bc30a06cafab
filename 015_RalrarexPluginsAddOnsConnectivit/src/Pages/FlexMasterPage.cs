/*
 * Info page for Flex masters that are not directly connected. Directly connected masters match
 * FlexUsbDeviceInfoPage instead, so each master matches exactly one of the two.
 */
using Ralrarex.Common.Flex.Devices;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces.Pages;
using Ralrarex.Common.Resources;

namespace Ralrarex.Plugins.AddOns.Connectivity.Pages
{
	public class FlexMasterPage : InfoPageBase
	{
		public FlexMasterPage(ICoreServices coreServices) : base(coreServices)
		{
		}

		public override bool IsAssociatedWithItem(IItemModelContainer item)
		{
			return item?.ItemModel is IFlexMaster master && !master.DirectlyConnected;
		}
	}
}
