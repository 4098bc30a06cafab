/*
 * "Table" page, sort index 2, shown for SDL sensors that have a description, and only while the
 * internal SDL pages feature is enabled.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces.Pages;
using Ralrarex.Common.Resources;
using Ralrarex.Common.Sdl.Devices;
using Ralrarex.Plugins.AddOns.Connectivity.FeatureToggles;
using System.Windows.Media;

namespace Ralrarex.Plugins.AddOns.Connectivity.Pages
{
    public class SdlTablePage : PageBase
    {
        private readonly bool _pageEnabled;

        public SdlTablePage(ICoreServices coreServices) : base(coreServices)
        {
            PageIcon = new IconSource("GIoddTable", Brushes.White);
            // Read once at construction; toggling the feature later leaves this page's answer
            // unchanged.
            _pageEnabled = coreServices.FeatureToggles.IsFeatureEnabled<InternalSdlPagesFeature>();
        }

        public override int SortingIndex => 2;
        public override IconSource PageIcon { get; protected set; }
        public override string PageDisplayName => "Table";

        public override bool IsAssociatedWithItem(IItemModelContainer item)
        {
            // Evaluated left to right: the flag, then the model type (a null item gives false),
            // then HasDescription.
            return _pageEnabled && item?.ItemModel is ISdlSensor sdlSensor
                   //enable table only if IODD description are available because description are required
                   && sdlSensor.HasDescription;
        }
    }
}
