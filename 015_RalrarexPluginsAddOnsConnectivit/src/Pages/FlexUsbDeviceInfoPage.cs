/*
 * Info page for Flex masters whose DirectlyConnected is true, the complement of FlexMasterPage.
 * Any other model, or a null one, yields false.
 */
using Ralrarex.Common.Flex.Devices;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces.Pages;
using Ralrarex.Common.Resources;

namespace Ralrarex.Plugins.AddOns.Connectivity.Pages
{
	public class FlexUsbDeviceInfoPage : InfoPageBase
	{
		public FlexUsbDeviceInfoPage(ICoreServices coreServices) : base(coreServices)
		{
		}

		public override bool IsAssociatedWithItem(IItemModelContainer item)
		{
			if (item?.ItemModel is IFlexMaster master)
			{
				return master.DirectlyConnected;
			}

			return false;
		}
	}
}
