/*
 * Defines help-topic keys for this plugin. Each key is the shared "HOG." prefix followed by a
 * topic name, such as the condition-data key used by the right-pane group.
 */
namespace Ralrarex.Plugins.Sensors.HOGxxx.Help;

internal static class HelpIds
{
    /// <summary>
    /// Static initializers run in the order they are written, so this field must stay above the
    /// others. If it were moved below them, those keys would be built while it was still null and
    /// would lose the prefix. The fields are not readonly, so assigning Prefix later does not
    /// change keys that were already built.
    /// </summary>
    private static string Prefix = "HOG.";
    internal static string Identification = $"{Prefix}Identification";
    internal static string ElectricalInterface = $"{Prefix}ElectricalInterface";
    internal static string Measurement = $"{Prefix}Measurement";
    internal static string States = $"{Prefix}States";
    internal static string PositionOverTimeChart = $"{Prefix}PositionOverTimeChart";
    internal static string SpeedOverTimeChart = $"{Prefix}SpeedOverTimeChart";
    internal static string DirectionOverTimeChart = $"{Prefix}DirectionOverTimeChart";
    internal static string SwitchOverTimeChart = $"{Prefix}SwitchOverTimeChart";
    internal static string ConditionData = $"{Prefix}ConditionData";
    internal static string TimeSettings = $"{Prefix}TimeSettings";
    internal static string Logic = $"{Prefix}Logic";
    internal static string LogicOpenClose = $"{Prefix}LogicOpenClose";
    internal static string Function = $"{Prefix}Function";
    internal static string StandstillMonitor = $"{Prefix}StandstillMonitor";
    internal static string DirectionMonitor = $"{Prefix}DirectionMonitor";
    internal static string SpeedMonitor = $"{Prefix}SpeedMonitor";
    internal static string TestMode = $"{Prefix}TestMode";
    internal static string DeviceStatus = $"{Prefix}DeviceStatus";
    internal static string TemperatureEvent = $"{Prefix}TemperatureEvent";
    internal static string OperationEvent = $"{Prefix}OperationEvent";
    internal static string ApplicationMeasurement = $"{Prefix}ApplicationMeasurement";
    internal static string StoreAndLoad = $"{Prefix}StoreAndLoad";
    internal static string MechanicalConfiguration = $"{Prefix}MechanicalConfiguration";
}
