namespace Ralrarex.Plugins.Sensors.Flex.Pressure.Help;

/// <summary>
/// The keys the plugin's help tips are looked up by, prefixed with the plugin's help tip storage
/// name.
/// </summary>
internal static class HelpIds
{
    internal static string OutputSignal = "Flex.Pressure.OutputSignal";
    internal static string OverPressureDetectionMode = "Flex.Pressure.OverPressureDetectionMode";
    internal static string ZeroOffsetSettings = "Flex.Pressure.ZeroOffsetSettings";
}
