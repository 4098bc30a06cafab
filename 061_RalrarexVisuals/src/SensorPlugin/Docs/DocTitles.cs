/*
 * Holds the display strings used as document and section titles, read by name from other code. The
 * fields are public static and neither const nor readonly, so any code can assign them, and every
 * later read returns the new text. Several groups differ only by a number or letter suffix, and
 * the channel group has two forms: short labels and spelled-out names.
 */
using System.Text;

namespace Ralrarex.Visuals.SensorPlugin.Docs;

public static class DocTitles
{
    /// <summary>
    /// Titles of whole documents, followed by section and parameter titles.
    /// </summary>
    public static string Monitoring = "Monitoring";
    public static string Parametrization = "Parametrization";
    public static string Calibration = "Calibration";
    public static string ConditionMonitoring = "Condition Monitoring";
    public static string Diagnosis = "Diagnosis";
    public static string Overview = "Overview";
    public static string General = "General";
    /// <summary>
    /// The field name and its text differ: it holds just "Safety".
    /// </summary>
    public static string CanSafety = "Safety";
    public static string Application = "Application";
    public static string FftData = "FFT Data";
    public static string SwitchingSignalChannels = "Switching Signal Channels";
    public static string SwitchingSignalChannel1 = "Switching Signal Channel 1";
    public static string Switches = "Switches";
    public static string SerialInputOutputs = "Serial Input Outputs";
    public static string DataAcquisition = "Data Acquisition";
    public static string Output = "Output";
    /// <summary>
    /// The text keeps spaces around the slash.
    /// </summary>
    public static string InputOutput = "Input / Output";
    public static string SensorAdjustment = "Sensor Adjustment";
    public static string LocalUserInterface = "Local User Interface";
    public static string SaveAndRestoreParameters = "Save & Restore Parameters";
    public static string FlowSpeedAndTemperature = "Flow Speed & Temperature";
    public static string Encoder = "Encoder";
    public static string Events = "Events";
    public static string EventHistogram = "Event Histogram";
    public static string Simulation = "Simulation";
    public static string Distance = "Distance";
    public static string Frequency = "Frequency";
    public static string Quality = "Quality";
    public static string Uncertainty = "Uncertainty";
    public static string MeasurementValue = "Measurement Value";
    public static string SignalProcessing = "Signal Processing";
    public static string SignalQuality = "Signal Quality";
    /// <summary>
    /// These titles capitalize only their first word, unlike most of the others.
    /// </summary>
    public static string GeneralSettings = "General settings";
    public static string ChannelConfiguration = "Channel configuration";
    public static string InputConfiguration = "Input configuration";
    public static string OutputConfiguration = "Output configuration";
    public static string Measurement = "Measurement";
    public static string Settings = "Settings";
    public static string DisplayConfiguration = "Display configuration";
    public static string RelaySettings = "Relay settings";
    /// <summary>
    /// Numbered abbreviation titles; the count variants exist only for 1 and 2.
    /// </summary>
    public static string Ssc1 = "SSC 1";
    public static string Ssc2 = "SSC 2";
    public static string Ssc3 = "SSC 3";
    public static string Ssc4 = "SSC 4";
    public static string Ssc1Count = "SSC 1 Count";
    public static string Ssc2Count = "SSC 2 Count";
    /// <summary>
    /// Only two numbered variants exist here.
    /// </summary>
    public static string Sio1 = "SIO 1";
    public static string Sio2 = "SIO 2";
    /// <summary>
    /// One group numbers its outputs and the other uses letters; both are plain titles with no link
    /// to a channel index.
    /// </summary>
    public static string Output1 = "Output 1";
    public static string Output2 = "Output 2";
    public static string OutputA = "Output A";
    public static string OutputB = "Output B";
    public static string OutputR = "Output R";
    public static string OutputS = "Output S";
    /// <summary>
    /// A bare title plus numbered variants 1 to 3.
    /// </summary>
    public static string Switch = "Switch";
    public static string Switch1 = "Switch 1";
    public static string Switch2 = "Switch 2";
    public static string Switch3 = "Switch 3";
    /// <summary>
    /// Monitor titles follow.
    /// </summary>
    public static string SpeedMonitor = "Speed Monitor";
    public static string StandstillMonitor = "Standstill Monitor";
    public static string DirectionMonitor = "Direction Monitor";
    /// <summary>
    /// Titles for measured quantities.
    /// </summary>
    public static string Position = "Position";
    public static string Speed = "Speed";
    public static string Acceleration = "Acceleration";
    public static string Temperature = "Temperature";
    public static string DeviceTemperature = "Device Temperature";
    public static string WorkingDistance = "Working Distance";
    /// <summary>
    /// Channel0 to Channel3 hold the short labels "X0" to "X3", not the word "Channel".
    /// </summary>
    public static string Channel0 = "X0";
    public static string Channel1 = "X1";
    public static string Channel2 = "X2";
    public static string Channel3 = "X3";

    /// <summary>
    /// The spelled-out forms, counting from 0 like the short labels above.
    /// </summary>
    public static string Channel0Sub = "Channel 0";
    public static string Channel1Sub = "Channel 1";
    public static string Channel2Sub = "Channel 2";
    public static string Channel3Sub = "Channel 3";
}
