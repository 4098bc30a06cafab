/*
 * "Dashboard" page, sort index 1, which also exposes a video link id. It is shown only while the
 * dashboard feature is on, and only for IO-Link, CANopen, Flex or J1939 models that carry a device
 * description. Flex sensors additionally need the internal Flex pages feature.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces.Pages;
using Ralrarex.Common.Resources;
using Ralrarex.Common.Services.LinkService;
using Ralrarex.Plugins.AddOns.Connectivity.FeatureToggles;
using System.Windows.Media;
using Ralrarex.Common.FeatureToggles;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Devices.CanOpen;
using Ralrarex.Common.Flex.Devices;
using Ralrarex.Common.J1939.Device.Interfaces;

namespace Ralrarex.Plugins.AddOns.Connectivity.Pages
{
    public class SensorDashboardPage : PageBase, IHaveVideoLink
    {
        public SensorDashboardPage(ICoreServices coreServices) : base(coreServices)
        {
            PageIcon = new IconSource("GDashboard", Brushes.White);
        }

        public override string PageDisplayName => "Dashboard";

        public override int SortingIndex => 1;
        public override IconSource PageIcon { get; protected set; }
        public string VideoLinkId => "DASHBOARD_INTRO_VIDEO";

        public override bool IsAssociatedWithItem(IItemModelContainer item)
        {
            // Is it the Dashboard plugin enabled?
            if (!CoreServices.FeatureToggles.IsFeatureEnabled<DashboardFeature>())
            {
                // Toggles are queried on every call, so switching the dashboard feature takes
                // effect on the next association check.
                return false;
            }

            // Is it a Flex sensor and Flex dashboard is supported? (Flex sensor in this case always have Iodd)
            if (item?.ItemModel is IFlexSensor && !CoreServices.FeatureToggles.IsFeatureEnabled<InternalFlexPagesFeature>())
            {
                // Only Flex sensors need this second toggle; other device types skip it.
                return false;
            }

            return ItemIsSensorWithDescription(item);
        }

        /// <summary>
        /// Type tests run in a fixed order and the first match decides; IO-Link sensors are judged
        /// by HasIodd, the other types by HasDescription.
        /// </summary>
        private static bool ItemIsSensorWithDescription(IItemModelContainer item)
        {
            if (item?.ItemModel is IIoLinkSensor ioLinkSensor)
                return ioLinkSensor.HasIodd;

            if (item?.ItemModel is ICanOpenDevice canOpenDevice)
                return canOpenDevice.HasDescription;

            if (item?.ItemModel is IFlexSensor flexDevice)
                return flexDevice.HasDescription;

            // Any other model, or a null item, returns false.
            return item?.ItemModel is IJ1939Device j1939Device && j1939Device.HasDescription;
        }
    }
}
