/*
 * Shared user-facing texts for the teach dialogs: the messages shown after a teach succeeds or
 * fails, and the titles of the dynamic, two-point and advanced teach modes. The fields are static
 * but not readonly, so they can be replaced at runtime.
 */
namespace Ralrarex.Visuals.SensorPlugin.TeachBox.TeachViewModels
{
    public static class TeachBoxTexts
    {
        public static string TeachSucceededMessage = "Teach process has been completed successfully.\n\v" +
                                                     "If you are comfortable with the taught value(s), you can close the dialog.\n" +
                                                     "If you want to restart the process, press \"Restart\".";

        public static string TeachFailedMessage = "Teach process has failed.\n\v" +
                                                  "Make sure the sensor is able to capture valid values in its measurement range.\n" +
                                                  "If you want to restart the process, press \"Restart\".";

        public static string DynamicTeachTitle = "Dynamic teach-in";

        public static string TwoPointTeachTitle = "Static 2-Point teach-in";

        public static string AdvancedTeachTitle = "Advanced teach-in";
    }
}
