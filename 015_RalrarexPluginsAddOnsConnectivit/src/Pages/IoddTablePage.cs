/*
 * "IODD Table" page at sort index 2 for IO-Link sensors that have an IODD, shown only while
 * IoddFeature is enabled.
 */
using System.Windows.Media;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces.Pages;
using Ralrarex.Common.Resources;
using Ralrarex.Plugins.AddOns.Connectivity.FeatureToggles;

namespace Ralrarex.Plugins.AddOns.Connectivity.Pages
{
	public class IoddTablePage : PageBase
	{
		public IoddTablePage(ICoreServices coreServices) : base(coreServices)
		{
			PageIcon = new IconSource("GIoddTable", Brushes.White);
		}

		public override int SortingIndex => 2;

		public override IconSource PageIcon { get; protected set; }

		public override string PageDisplayName => "IODD Table";

		public override bool IsAssociatedWithItem(IItemModelContainer item)
		{
			// Unlike the Flex pages, this page checks the toggle on every call instead of caching
			// it. The check is reached only after the type test and HasIodd pass.
			return item?.ItemModel is IIoLinkSensor device && device.HasIodd && CoreServices.FeatureToggles.IsFeatureEnabled<IoddFeature>();
		}
	}
}
