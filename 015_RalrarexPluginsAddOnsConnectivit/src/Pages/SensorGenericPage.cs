/*
 * "IO-Link Raw Data" page, sort index 3, shown for IO-Link sensors while the generic IO-Link
 * feature is enabled.
 */
using Ralrarex.Common.PluginInterfaces.Pages;
using Ralrarex.Plugins.AddOns.Connectivity.FeatureToggles;
using Ralrarex.Common.Resources;
using System.Windows.Media;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;

namespace Ralrarex.Plugins.AddOns.Connectivity.Pages
{
    public class SensorGenericPage : PageBase
    {
        public SensorGenericPage(ICoreServices coreServices) : base(coreServices)
        {
            PageIcon = new IconSource("GBinaryData", Brushes.White);
        }

        public override int SortingIndex => 3;
        public override IconSource PageIcon { get; protected set; }
        public override string PageDisplayName => "IO-Link Raw Data";

        public override bool IsAssociatedWithItem(IItemModelContainer item)
        {
            // The type test runs first, so the toggle is queried only for IO-Link sensors; a null
            // item returns false.
            return item?.ItemModel is IIoLinkSensor && CoreServices.FeatureToggles.IsFeatureEnabled<GenericIoLinkFeature>();
        }
    }
}
