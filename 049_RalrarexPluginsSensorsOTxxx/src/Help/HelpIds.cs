/*
 * Defines the help-topic keys for this plugin's pages; each key joins the shared prefix to a topic
 * name, so every key starts with the same plugin marker.
 */
namespace Ralrarex.Plugins.Sensors.OTxxx.Help
{
    static class HelpIds
    {
        /// <summary>
        /// Must stay above the keys: static initializers run in textual order, and a key built
        /// before this is set would lack the prefix.
        /// </summary>
        private static string Prefix = "OTxxx.";

        internal static string SourceSelection = Prefix + "MdcSource";
        internal static string PredefinedProfileSettings = Prefix + "PredefinedProfileSettings";
        internal static string SignalProcessingExpertSettings = Prefix + "SignalProcessingExpertSettings";
        internal static string SwitchModes = Prefix + "SwitchModes";
        internal static string Polarity = Prefix + "Polarity";
        internal static string TimeFilter = Prefix + "TimeFilter";
        internal static string Hysteresis = Prefix + "Hysteresis";
        internal static string QTeachSettings = Prefix + "QTeachSettings";
    }
}
