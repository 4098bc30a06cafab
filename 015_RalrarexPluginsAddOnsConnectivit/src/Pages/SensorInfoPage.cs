/*
 * Info page for IO-Link sensors, shown while the sensor info feature is enabled, with that toggle
 * checked on each call.
 */
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.PluginInterfaces.Pages;
using Ralrarex.Plugins.AddOns.Connectivity.FeatureToggles;

namespace Ralrarex.Plugins.AddOns.Connectivity.Pages
{
    public class SensorInfoPage : InfoPageBase
    {
        public SensorInfoPage(ICoreServices coreServices) : base(coreServices)
        {
        }

        public override bool IsAssociatedWithItem(IItemModelContainer item)
        {
            // The item is dereferenced without a null check, so a null item throws.
            return item.ItemModel is IIoLinkSensor && CoreServices.FeatureToggles.IsFeatureEnabled<SensorInfoFeature>();
        }
    }
}
