/*
 * "SDL Raw Data" page, sort index 3, shown for SDL sensor items only while the internal SDL pages
 * feature is enabled.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces.Pages;
using Ralrarex.Common.Resources;
using Ralrarex.Plugins.AddOns.Connectivity.FeatureToggles;
using Ralrarex.Plugins.AddOns.Connectivity.ItemSelector.Devices;
using System.Windows.Media;

namespace Ralrarex.Plugins.AddOns.Connectivity.Pages
{
    public class SdlRawPage : PageBase
    {
        private readonly bool _pageEnabled;

        public SdlRawPage(ICoreServices coreServices) : base(coreServices)
        {
            PageIcon = new IconSource("GBinaryData", Brushes.White);
            // The toggle is read once here, so a later change to it has no effect on an existing
            // page.
            _pageEnabled = coreServices.FeatureToggles.IsFeatureEnabled<InternalSdlPagesFeature>();
        }

        public override int SortingIndex => 3;
        public override string PageDisplayName => "SDL Raw Data";

        public override bool IsAssociatedWithItem(IItemModelContainer item)
        {
            // The flag is checked first, so a disabled page rejects every item, including null,
            // without a type test.
            return _pageEnabled && item is SdlSensorViewModel;
        }
    }
}
