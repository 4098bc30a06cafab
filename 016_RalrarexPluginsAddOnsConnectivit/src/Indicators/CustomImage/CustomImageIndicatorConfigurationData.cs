/*
 * Configuration data for the custom image indicator; Image holds the encoded image bytes, or null.
 */
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicator;
using Newtonsoft.Json;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.CustomImage
{
    public class CustomImageIndicatorConfigurationData : IndicatorConfigurationData
    {
        public byte[] Image;
    }
}
