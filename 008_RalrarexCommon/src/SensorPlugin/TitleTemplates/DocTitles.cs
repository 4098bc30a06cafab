/*
 * Holds fixed display titles as public static string fields, each one a literal label. The fields
 * are neither const nor readonly, so any code can assign new text at run time and every later
 * reader sees it. Because they are fields and not constants, other assemblies read their values at
 * run time instead of copying them in at compile time.
 */
namespace Ralrarex.Common.SensorPlugin.TitleTemplates
{
    public static class DocTitles
    {
        /// <summary>
        /// Several texts here also appear in GroupTitles, among them Local User Interface, Data
        /// Acquisition and the three monitor titles. Those are separate fields, so changing one
        /// leaves the other as it is.
        /// </summary>
        public static string Monitoring = "Monitoring";
        public static string Parametrization = "Parametrization";
        public static string Calibration = "Calibration";
        public static string ConditionMonitoring = "Condition Monitoring";
        public static string Diagnosis = "Diagnosis";
        public static string Overview = "Overview";
        public static string General = "General";
        public static string SwitchingSignalChannels = "Switching Signal Channels";
        public static string SwitchingSignalChannel1 = "Switching Signal Channel 1";
        public static string Switches = "Switches";
        public static string SerialInputOutputs = "Serial Input Outputs";
        public static string DataAcquisition = "Data Acquisition";
        public static string Output = "Output";
        /// <summary>
        /// The spaces around the slash here, and the ampersands below, are part of the stored text.
        /// </summary>
        public static string InputOutput = "Input / Output";
        public static string SensorAdjustment = "Sensor Adjustment";
        public static string LocalUserInterface = "Local User Interface";
        public static string SaveAndRestoreParameters = "Save & Restore Parameters";
        public static string FlowSpeedAndTemperature = "Flow Speed & Temperature";
        public static string Encoder = "Encoder";
        public static string Distance = "Distance";
        public static string Frequency = "Frequency";
        public static string Quality = "Quality";
        public static string MeasurementValue = "Measurement Value";
        /// <summary>
        /// Each numbered title is its own field, and nothing builds these titles from a number.
        /// </summary>
        public static string Ssc1 = "SSC 1";
        public static string Ssc2 = "SSC 2";
        public static string Ssc3 = "SSC 3";
        public static string Ssc4 = "SSC 4";
        public static string Sio1 = "SIO 1";
        public static string Sio2 = "SIO 2";
        public static string Output1 = "Output 1";
        public static string Output2 = "Output 2";
        public static string OutputA = "Output A";
        public static string OutputB = "Output B";
        public static string Switch1 = "Switch 1";
        public static string Switch2 = "Switch 2";
        public static string SpeedMonitor = "Speed Monitor";
        public static string StandstillMonitor = "Standstill Monitor";
        public static string DirectionMonitor = "Direction Monitor";
    }
}
