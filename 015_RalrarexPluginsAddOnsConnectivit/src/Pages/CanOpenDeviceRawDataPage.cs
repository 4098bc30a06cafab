/*
 * "CANopen Raw Data" page at sort index 5, shown for any item whose model implements
 * ICanOpenDevice, whether or not the device has a description. Its icon is set once in the
 * constructor through the protected setter.
 */
using System.Windows.Media;
using Ralrarex.Common.Devices.CanOpen;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces.Pages;
using Ralrarex.Common.Resources;
using Ralrarex.Plugins.AddOns.Connectivity.ItemSelector.Devices;

namespace Ralrarex.Plugins.AddOns.Connectivity.Pages
{
	public class CanOpenDeviceRawDataPage : PageBase
	{
		public override int SortingIndex => 5;

		public override IconSource PageIcon { get; protected set; }

		public override string PageDisplayName => "CANopen Raw Data";

		public CanOpenDeviceRawDataPage(ICoreServices coreServices) : base(coreServices)
		{
			PageIcon = new IconSource("GBinaryData", Brushes.White);
		}

		public override bool IsAssociatedWithItem(IItemModelContainer item)
		{
			return item?.ItemModel is ICanOpenDevice;
		}
	}
}
