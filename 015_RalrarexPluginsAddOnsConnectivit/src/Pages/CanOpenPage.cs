/*
 * "CANopen" page at sort index 2 for items whose model is an ICanChannel. CanRawPage and
 * CanChannelInfoPage use the same test, so a CAN channel gets all three pages.
 */
using System.Windows.Media;
using Ralrarex.Common.Devices.Can;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces.Pages;
using Ralrarex.Common.Resources;

namespace Ralrarex.Plugins.AddOns.Connectivity.Pages
{
	public class CanOpenPage : PageBase
	{
		public CanOpenPage(ICoreServices coreServices) : base(coreServices)
		{
			PageIcon = new IconSource("GCanOpenLogo", Brushes.White);
		}

		public override int SortingIndex => 2;

		public override IconSource PageIcon { get; protected set; }

		public override string PageDisplayName => "CANopen";

		public override bool IsAssociatedWithItem(IItemModelContainer item)
		{
			return item?.ItemModel is ICanChannel;
		}
	}
}
