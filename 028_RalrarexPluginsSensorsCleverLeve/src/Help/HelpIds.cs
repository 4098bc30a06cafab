/*
 * Holds string keys for CleverLevel help topics as static fields that are not readonly, so they
 * can be reassigned.
 */
namespace Ralrarex.Plugins.Sensors.CleverLevel.Help;

internal static class HelpIds
{
	internal static string TriggerTypeHelpId = "CleverLevel.TriggerTypes";
	internal static string AdaptiveTrigger = "CleverLevel.AdaptiveTrigger";
	internal static string AdaptiveTeach = "CleverLevel.AdaptiveTeach";
	internal static string WindowTrigger = "CleverLevel.WindowTrigger";
	internal static string AnalogOutput = "CleverLevel.AnalogOutput";
}
