/*
 * Info page for items whose model is any IFlexSensor, CPX sensors included. A null item or model
 * yields false.
 */
using Ralrarex.Common.Flex.Devices;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces.Pages;
using Ralrarex.Common.Resources;

namespace Ralrarex.Plugins.AddOns.Connectivity.Pages
{
	public class FlexDevicePage : InfoPageBase
	{
		public FlexDevicePage(ICoreServices coreServices) : base(coreServices)
		{
		}

		public override bool IsAssociatedWithItem(IItemModelContainer item)
		{
			return item?.ItemModel is IFlexSensor;
		}
	}
}
