/*
 * Holds help topic identifier strings for this plugin's pages.
 */
namespace Ralrarex.Plugins.Sensors.EAMxxx.Help
{
    internal static class HelpIds
    {
        internal static string SafetyConfiguration = "EAMxxx.SafetyConfiguration";
    }
}
