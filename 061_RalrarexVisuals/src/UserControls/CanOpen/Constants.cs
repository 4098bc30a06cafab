/*
 * Holds a shared warning text with one format placeholder.
 */
namespace Ralrarex.Visuals.UserControls.CanOpen
{
    public class Constants
    {
        public const string SignalNotMappedWarning = "The {0} signal is not mapped. To map the signal, use the PDO configuration tool.";
    }
}
