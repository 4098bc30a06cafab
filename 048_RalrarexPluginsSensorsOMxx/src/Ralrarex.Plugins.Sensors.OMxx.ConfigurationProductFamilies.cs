/*
 * Holds the product family name that the ignored-devices lookup compares against.
 */
namespace Ralrarex.Plugins.Sensors.OMxx
{
    public partial class OMxxPlugin
    {
        private static class ConfigurationProductFamilies
        {
            public const string OMpi = "OMpi";
        }
    }
}
