/*
 * Holds group titles as public static, non-readonly string fields. Any code can reassign one at
 * run time, and later readers see the new text. Other assemblies read them at run time, as they
 * would not with const values, so editing a literal takes effect without rebuilding those
 * assemblies. Blank lines split the fields into topical blocks that have no meaning in code.
 */
namespace Ralrarex.Common.SensorPlugin.TitleTemplates
{
    public static class GroupTitles
    {
        /// <summary>
        /// No initializer refers to another field, so the order of declaration changes no value.
        /// </summary>
        public static string Measurement = "Measurement";
        public static string SwitchCounts = "Switch Counts";
        public static string States = "States";
        public static string ConditionData = "Condition Data";
        public static string ProcessDataOut = "Process Data Out";
        public static string MeasurementMode = "Measurement Mode";
        public static string Switch = "Switch";
        /// <summary>
        /// Switch1 and Switch2 hold the same text as the DocTitles fields of the same name, and
        /// Switch is the unnumbered form.
        /// </summary>
        public static string Switch1 = "Switch 1";
        public static string Switch2 = "Switch 2";
        /// <summary>
        /// Same text as DocTitles.LocalUserInterface, and DataAcquisition below likewise matches
        /// its DocTitles namesake; the pairs do not follow each other when one is reassigned.
        /// </summary>
        public static string LocalUserInterface = "Local User Interface";
        public static string MeasurementDataChannel = "Measurement Data Channel";
        public static string SignalProcessing = "Signal Processing";
        public static string TemperatureSettings = "Temperature Settings";
        public static string QualityParameters = "Quality Parameters";
        public static string DataAcquisition = "Data Acquisition";
        public static string MeasuringRange = "Measuring Range";
        public static string Maintenance = "Maintenance";
        public static string BeamForming = "Beam Forming";
        public static string FilterSettings = "Filter Settings";

        /// <summary>
        /// Factory and customer adjustment titles differ only in their first word. The teach-in
        /// titles keep the hyphen and the spaced slash as part of the text.
        /// </summary>
        public static string FactorySensorAdjustment = "Factory Sensor Adjustment";
        public static string CustomerSensorAdjustment = "Customer Sensor Adjustment";
        public static string TeachInOffsetTaring = "Teach-In Offset / Taring";
        public static string TeachInSensitivity = "Teach-In Sensitivity";

        /// <summary>
        /// Encoder-related titles; Units is a single word and has no numbered variants.
        /// </summary>
        public static string EncoderSettings = "Encoder Settings";
        public static string InterpolationSettings = "Interpolation Settings";
        public static string ScaleSettings = "Scale Settings";
        public static string PresetSettings = "Preset Settings";
        public static string Units = "Units";

        /// <summary>
        /// Identical text to DocTitles.SaveAndRestoreParameters, including the ampersand.
        /// </summary>
        public static string SaveAndRestoreParameters = "Save & Restore Parameters";
        public static string AnalogOutput = "Analog Output";
        public static string DigitalInput = "Digital Input";
        public static string DigitalOutput = "Digital Output";
        public static string DigitalOutput1 = "Digital Output 1";
        public static string DigitalOutput2 = "Digital Output 2";
        public static string InputScale = "Input Scale";
        public static string OutputAndFilter = "Output & Filter";
        /// <summary>
        /// Output1 and Output2 equal the DocTitles fields of the same name, while OutputA and
        /// OutputB exist only in DocTitles.
        /// </summary>
        public static string Output1 = "Output 1";
        public static string Output2 = "Output 2";
        public static string Settings = "Settings";
        public static string Startup = "Startup";

        /// <summary>
        /// Four numbered channel titles, each its own field; SwitchingSignalChannel1 repeats the
        /// DocTitles text exactly. BinarySignalChannel carries no number.
        /// </summary>
        public static string SwitchingSignalChannel1 = "Switching Signal Channel 1";
        public static string SwitchingSignalChannel2 = "Switching Signal Channel 2";
        public static string SwitchingSignalChannel3 = "Switching Signal Channel 3";
        public static string SwitchingSignalChannel4 = "Switching Signal Channel 4";
        public static string BinarySignalChannel = "Binary Signal Channel";

        /// <summary>
        /// Two numbered titles spelled out in full, unlike the short Sio1 and Sio2 labels in
        /// DocTitles.
        /// </summary>
        public static string SerialInputOutput1 = "Serial Input Output 1";
        public static string SerialInputOutput2 = "Serial Input Output 2";

        /// <summary>
        /// A mixed block of status, calibration and display titles, each a literal with no shared
        /// parts between them.
        /// </summary>
        public static string Overall = "Overall";
        public static string DeviceTemperature = "Device Temperature";
        public static string OperationTime = "Operation Time";
        public static string PowerSupplyVoltage = "Power Supply Voltage";
        public static string StatusMenu = "Status Menu";
        public static string RemoteOperation = "Remote Operation";
        public static string AuxiliarySignals = "Auxiliary Signals";
        public static string GeneralSettings = "General Settings";
        public static string TemperatureCalibration = "Temperature Calibration";
        public static string ResistanceCalibration = "Resistance Calibration";
        public static string Media = "Media";
        public static string SensorCalibration = "Sensor Calibration";
        public static string MediaCalibration = "Media Calibration";
        public static string ConcentrationCalibration = "Concentration Calibration";
        public static string Display = "Display";

        /// <summary>
        /// Same texts as the three monitor titles in DocTitles, held in separate fields.
        /// </summary>
        public static string SpeedMonitor = "Speed Monitor";
        public static string StandstillMonitor = "Standstill Monitor";
        public static string DirectionMonitor = "Direction Monitor";
    }
}
