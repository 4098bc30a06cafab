/*
 * Holds three optional title overrides, each defaulting to an empty string rather than null.
 */
namespace Ralrarex.Visuals.SensorPlugin
{
    public class DigitalOutputAlternativeTitles
    {
        public string AlternativeCircuitTitle { get; set; } = string.Empty;

        public string AlternativeSourceSelectionTitle { get; set; } = string.Empty;

        public string AlternativeLogicTitle { get; set; } = string.Empty;
    }
}
