/*
 * "CAN Raw Data" page at sort index 3 for items whose model is an ICanChannel; a null item or
 * model yields false. It uses the same binary-data icon as CanOpenDeviceRawDataPage, while that
 * page matches CANopen devices rather than channels.
 */
using System.Windows.Media;
using Ralrarex.Common.Devices.Can;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces.Pages;
using Ralrarex.Common.Resources;
using Ralrarex.Plugins.AddOns.Connectivity.ItemSelector.Devices;

namespace Ralrarex.Plugins.AddOns.Connectivity.Pages
{
	public class CanRawPage : PageBase
	{
		public CanRawPage(ICoreServices coreServices) : base(coreServices)
		{
			PageIcon = new IconSource("GBinaryData", Brushes.White);
		}

		public override int SortingIndex => 3;

		public override IconSource PageIcon { get; protected set; }

		public override string PageDisplayName => "CAN Raw Data";

		public override bool IsAssociatedWithItem(IItemModelContainer item)
		{
			return item?.ItemModel is ICanChannel;
		}
	}
}
