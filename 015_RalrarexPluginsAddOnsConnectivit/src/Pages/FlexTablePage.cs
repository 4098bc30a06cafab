/*
 * "Variables" page at sort index 3 for every Flex sensor, CPX sensors included. It is gated by the
 * InternalFlexPagesFeature toggle.
 */
using System.Windows.Media;
using Ralrarex.Common.Flex.Devices;
using Ralrarex.Common.FeatureToggles;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces.Pages;
using Ralrarex.Common.Resources;
using Ralrarex.Plugins.AddOns.Connectivity.FeatureToggles;

namespace Ralrarex.Plugins.AddOns.Connectivity.Pages
{
	public class FlexTablePage : PageBase
	{
		public override int SortingIndex => 3;

		public override IconSource PageIcon { get; protected set; }

		public override string PageDisplayName => "Variables";

		/// <summary>
		/// Captured once at construction; as a singleton page it keeps this value for the
		/// container's lifetime, even if the toggle changes later.
		/// </summary>
		readonly bool _pageEnabled;

		public FlexTablePage(ICoreServices coreServices) : base(coreServices)
		{
			PageIcon = new IconSource("GHub", Brushes.White);
			_pageEnabled = coreServices.FeatureToggles.IsFeatureEnabled<InternalFlexPagesFeature>();
		}

		public override bool IsAssociatedWithItem(IItemModelContainer item)
		{
			return _pageEnabled && item?.ItemModel is IFlexSensor;
		}
	}
}
