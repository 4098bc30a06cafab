/*
 * Holds reassignable title strings for a switches heading and two switch entries.
 */
namespace Ralrarex.Plugins.Sensors.CleverLevel.Base
{
    public static class CleverLevelDocTitles
    {
        public static string Switches = "Switches";
        public static string Switch1 = "Switch 1";
        public static string Switch2 = "Switch 2";
    }
}
