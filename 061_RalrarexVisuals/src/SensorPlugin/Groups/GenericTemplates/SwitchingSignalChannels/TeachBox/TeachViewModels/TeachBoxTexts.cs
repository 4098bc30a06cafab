/*
 * Holds the fixed message and title strings for the teach box. The success and failure messages
 * each have three lines, and both end by pointing the user to Restart.
 */
namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels.TeachBox.TeachViewModels
{
    public static class TeachBoxTexts
    {
        /// <summary>
        /// These are static fields that are not readonly, so assigning one elsewhere changes the
        /// text for every later read.
        /// </summary>
        public static string TeachSucceededMessage = $"Teach process has been completed successfully." +
                                                     $"\n\u000BIf you are comfortable with the taught value(s), you can close the dialog." +
                                                     $"\nIf you want to restart the process, press \"Restart\".";

        public static string TeachFailedMessage = $"Teach process has failed." +
                                                  $"\n\u000BMake sure the sensor is able to capture valid values in its measurement range." +
                                                  $"\nIf you want to restart the process, press \"Restart\".";

        /// <summary>
        /// Each title names one teach mode: dynamic, static two-point or advanced.
        /// </summary>
        public static string DynamicTeachTitle = "Dynamic teach-in";

        public static string TwoPointTeachTitle = "Static 2-Point teach-in";

        public static string AdvancedTeachTitle = "Advanced teach-in";
    }
}
