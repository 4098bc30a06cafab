/*
 * Holds this plugin's help-topic keys as strings, each prefixed with the plugin name. The customer
 * adjustment group passes one of them to the help-tip allocator. The installer bundles the
 * switching-point, hysteresis, polarity, delay, pulse and MDC keys into help-id sets for the
 * generic groups.
 */
namespace Ralrarex.Plugins.Sensors.SELTETOR.Help;

// ReSharper disable StringLiteralTypo
internal static class HelpIds
{
    internal static string CustomerSensorAdjustment = "SELTETOR.CustomerSensorAdjustment";
    internal static string TeachInOffsetTaring = "SELTETOR.TeachInOffsetTaring";
    internal static string TeachInSensitivity = "SELTETOR.TeachInSensitivity";

    internal static string MdcSource = "SELTETOR.MDCSource";
    internal static string MdcDescriptor = "SELTETOR.MDCDescriptor";

    internal static string InputLowPassFilter = "SELTETOR.InputLowPassFilter";

    /// <summary>
    /// The SSC help-id set's SwitchModes slot takes this key.
    /// </summary>
    internal static string SwitchPoints = "SELTETOR.SwitchPoints";
    internal static string Hysteresis = "SELTETOR.Hysteresis";
    internal static string Polarity = "SELTETOR.Polarity";
    internal static string ResponseDelay = "SELTETOR.ResponseDelay";
    internal static string ReleaseDelay = "SELTETOR.ReleaseDelay";
    internal static string MinimumPulseDuration = "SELTETOR.MinimumPulseDuration";
    
    internal static string SerialInputOutput = "SELTETOR.SerialInputOutput";

    internal static string SignalSelection = "SELTETOR.SignalSelection";
    internal static string SignalAdjustment = "SELTETOR.SignalAdjustment";
    internal static string SignalLimits = "SELTETOR.SignalLimits";
    internal static string SignalAlarm = "SELTETOR.SignalAlarm";
    internal static string RemoteOperation = "SELTETOR.RemoteOperation";
}
// ReSharper restore StringLiteralTypo
