/*
 * Holds the help topic keys for the switch group and polarity.
 */
namespace Ralrarex.Plugins.Sensors.PADxx.Help
{
    internal static class HelpIds
    {
        internal static string SwitchGroup = "PADxx.SwitchGroup";
        internal static string Polarity = "PADxx.Polarity";
    }
}
