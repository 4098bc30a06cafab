/*
 * "PDO / SDO" page at sort index 3, shown only for CANopen devices whose HasDescription is true. A
 * device without a description, a non-CANopen model or a null item yields false.
 */
using System.Windows.Media;
using Ralrarex.Common.Devices.CanOpen;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces.Pages;
using Ralrarex.Common.Resources;

namespace Ralrarex.Plugins.AddOns.Connectivity.Pages
{
	public class CanOpenTablePage : PageBase
	{
		public CanOpenTablePage(ICoreServices coreServices) : base(coreServices)
		{
			PageIcon = new IconSource("GCanOpenLogo", Brushes.White);
		}

		public override int SortingIndex => 3;

		public override IconSource PageIcon { get; protected set; }

		public override string PageDisplayName => "PDO / SDO";

		public override bool IsAssociatedWithItem(IItemModelContainer item)
		{
			return item?.ItemModel is ICanOpenDevice device && device.HasDescription;
		}
	}
}
