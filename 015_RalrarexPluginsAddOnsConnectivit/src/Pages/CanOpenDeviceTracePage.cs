/*
 * "CANopen Trace" page at sort index 4. It is matched on the container being a
 * CanOpenDeviceViewModel, not on its model, so another container type holding an ICanOpenDevice
 * model does not get this page.
 */
using System.Windows.Media;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces.Pages;
using Ralrarex.Common.Resources;
using Ralrarex.Plugins.AddOns.Connectivity.ItemSelector.Devices;

namespace Ralrarex.Plugins.AddOns.Connectivity.Pages
{
	public class CanOpenDeviceTracePage : PageBase
	{
		public override int SortingIndex => 4;

		public override IconSource PageIcon { get; protected set; }

		public override string PageDisplayName => "CANopen Trace";

		public CanOpenDeviceTracePage(ICoreServices coreServices) : base(coreServices)
		{
			PageIcon = new IconSource("GSubject", Brushes.White);
		}

		public override bool IsAssociatedWithItem(IItemModelContainer item)
		{
			return item is CanOpenDeviceViewModel;
		}
	}
}
