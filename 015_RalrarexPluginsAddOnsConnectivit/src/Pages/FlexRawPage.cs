/*
 * "Flex raw" page at sort index 10 for Flex sensors other than CpxSensor. It is offered only while
 * the InternalFlexPagesFeature toggle was enabled at construction.
 */
using System.Windows.Media;
using Ralrarex.Common.Flex.Devices;
using Ralrarex.Common.Flex.Devices.Cpx;
using Ralrarex.Common.FeatureToggles;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces.Pages;
using Ralrarex.Common.Resources;
using Ralrarex.Plugins.AddOns.Connectivity.ItemSelector.Devices;
using Ralrarex.Plugins.AddOns.Connectivity.FeatureToggles;

namespace Ralrarex.Plugins.AddOns.Connectivity.Pages
{
	public class FlexRawPage : PageBase
	{
		public override int SortingIndex => 10;

		public override IconSource PageIcon { get; protected set; }

		public override string PageDisplayName => "Flex raw";

		/// <summary>
		/// Read once in the constructor. The Installer registers pages as singletons, so a later
		/// change to the toggle does not reach this instance.
		/// </summary>
		readonly bool _pageEnabled;

		public FlexRawPage(ICoreServices coreServices) : base(coreServices)
		{
			PageIcon = new IconSource("GDeviceHub", Brushes.White);
			_pageEnabled = coreServices.FeatureToggles.IsFeatureEnabled<InternalFlexPagesFeature>();
		}

		public override bool IsAssociatedWithItem(IItemModelContainer item)
		{
			if (_pageEnabled && item?.ItemModel is IFlexSensor device)
			{
				// A CpxSensor is excluded even though it is an IFlexSensor. With the toggle on, a
				// CpxSensor yields false and any other Flex sensor yields true.
				return device is not CpxSensor;
			}

			return false;
		}
	}
}
