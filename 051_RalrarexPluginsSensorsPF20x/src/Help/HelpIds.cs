/*
 * Holds the string identifiers used to look up the PF20x filter and volume-calculation help
 * topics.
 */
namespace Ralrarex.Plugins.Sensors.PF20x.Help
{
    internal static class HelpIds
    {
        #region Static Fields

        internal static string Filter = "PF20x.Filter";

        internal static string VolumeCalculationSettings = "PF20x.VolumeCalculationSettings";

        #endregion
    }
}
