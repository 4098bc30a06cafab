/*
 * Configuration data for the custom text indicator; a null Text means the source default is shown.
 */
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicator;
using Newtonsoft.Json;
namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.CustomText
{
    public class CustomTextIndicatorConfigurationData : IndicatorConfigurationData
    {
        public string Text;


    }
}
