/*
 * Defines the titles of sensor setting groups as one static string per group, where each value is
 * the exact text, including spaces, '&' and '/', that any code reading the field receives. The
 * fields are plain static fields, neither const nor readonly. They get their values once when the
 * type is initialised, and an assignment anywhere would change the value every later reader sees.
 * Some fields share the same value, so anything keyed by the string cannot tell those fields
 * apart.
 */
namespace Ralrarex.Visuals.SensorPlugin.Groups;

/// <summary>
/// Static class holding keys for key-value pairs in LanguageResourceDictionary of each sensor type
/// </summary>
public static class GroupTitles
{
    // general
    public static string Measurement = "Measurement";
    public static string SwitchCounts = "Switch Counts";
    public static string States = "States";
    public static string ErrorRegister = "Error Register";
    public static string EncoderAlarms = "Encoder Alarms";
    public static string EncoderWarnings = "Encoder Warnings";
    public static string ConditionData = "Condition Data";
    public static string ProcessDataOut = "Process Data Out";
    public static string Peaks = "Peaks";
    public static string Identification = "Identification";
    public static string MeasurementMode = "Measurement Mode";
    /// <summary>
    /// Unnumbered switch title; Switch1 and Switch2 below are separate fields that add a space and
    /// a digit to this text.
    /// </summary>
    public static string Switch = "Switch";
    /// <summary>
    /// Same value as SwitchingSignalChannel1Shortform, and Switch2 matches
    /// SwitchingSignalChannel2Shortform, so each pair yields one identical string.
    /// </summary>
    public static string Switch1 = "Switch 1";
    public static string Switch2 = "Switch 2";
    public static string LocalUserInterface = "Local User Interface";
    public static string MeasurementDataChannel = "Measurement Data Channel";

    public static string SignalProcessing = "Signal Processing";
    public static string TemperatureSettings = "Temperature Settings";
    public static string MediaSettings = "Media Settings";
    public static string QualitySettings = "Quality Settings";
    public static string UncertaintySettings = "Uncertainty Settings";
    public static string DataAcquisition = "Data Acquisition";
    public static string MeasuringRange = "Measuring Range";
    public static string Maintenance = "Maintenance";
    public static string BeamForming = "Beam Forming";
    public static string FilterSettings = "Filter Settings";
    public static string FactorySensorAdjustment = "Factory Sensor Adjustment";
    public static string CustomerSensorAdjustment = "Customer Sensor Adjustment";
    /// <summary>
    /// The value keeps the slash with a space on each side, so a lookup by this text must match
    /// them exactly.
    /// </summary>
    public static string TeachInOffsetTaring = "Teach-In Offset / Taring";
    public static string TeachInSensitivity = "Teach-In Sensitivity";
    public static string InterpolationSettings = "Interpolation Settings";
    public static string ScaleSettings = "Scale Settings";
    public static string PresetSettings = "Preset Settings";
    /// <summary>
    /// The value writes Squarewave as one word, although the field name splits it into two.
    /// </summary>
    public static string SquareWaveOutput = "Squarewave Output";
    public static string ReferenceOutput = "Reference Output";
    public static string EccentricityCompensation = "Eccentricity Compensation";
    public static string Units = "Units";
    /// <summary>
    /// Like StoreAndLoad, OutputAndFilter and LaserAndLocator, this value uses a literal '&amp;'
    /// where the field name says And.
    /// </summary>
    public static string SaveAndRestoreParameters = "Save & Restore Parameters";
    public static string PredefinedProfiles = "Predefined Profiles";
    /// <summary>
    /// The value is the long form with the abbreviation in parentheses, not the bare abbreviation
    /// FFT.
    /// </summary>
    public static string FftData = "Fast Fourier Transformation (FFT) Data";
    public static string SlopeLongitudinal = "Slope Longitudinal";
    public static string SlopeLateral = "Slope Lateral";
    public static string TimeSettings = "Time Settings";
    public static string ConfigurationValidation = "Configuration Validation";
    public static string Routines = "Routines";
    public static string EventDetails = "Event Details";
    /// <summary>
    /// The value leaves out the Event prefix that the field name carries.
    /// </summary>
    public static string EventHistogramDisplaySettings = "Histogram Display Settings";
    public static string StoreAndLoad = "Store & Load";
    public static string RestoreParameters = "Restore Parameters";
    public static string SensorInfo = "Sensor Info";
    public static string UnitSetup = "Unit Setup";
    public static string DeviceCommands = "Device Commands";
    public static string AnalogOutput = "Analog Output";
    public static string DigitalInput = "Digital Input";
    public static string DigitalOutput = "Digital Output";
    public static string DigitalOutput1 = "Digital Output 1";
    public static string DigitalOutput2 = "Digital Output 2";
    public static string InputScale = "Input Scale";
    public static string OutputAndFilter = "Output & Filter";
    public static string Output1 = "Output 1";
    public static string Output2 = "Output 2";
    public static string Settings = "Settings";
    public static string OutputSettings = "Output Settings";
    /// <summary>
    /// The numbered variants add a space and a digit to the OutputSettings text, for example
    /// "Output Settings 1".
    /// </summary>
    public static string OutputSettings1 = "Output Settings 1";
    public static string OutputSettings2 = "Output Settings 2";
    public static string Startup = "Startup";
    public static string OutputConfiguration = "Output Configuration";
    public static string InputConfiguration = "Input Configuration";
    public static string ChannelConfiguration = "Channel Configuration";
    public static string OutputMode = "Output Mode";
    public static string SwitchingSignalChannel1 = "Switching Signal Channel 1";
    public static string SwitchingSignalChannel2 = "Switching Signal Channel 2";
    public static string SwitchingSignalChannel3 = "Switching Signal Channel 3";
    public static string SwitchingSignalChannel4 = "Switching Signal Channel 4";
    /// <summary>
    /// Shortform fields exist only for channels 1 to 3; channel 4 has just the long form above.
    /// </summary>
    public static string SwitchingSignalChannel1Shortform = "Switch 1";
    public static string SwitchingSignalChannel2Shortform = "Switch 2";
    public static string SwitchingSignalChannel3Shortform = "Switch 3";
    public static string BinarySignalChannel = "Binary Signal Channel";
    public static string SerialInputOutput1 = "Serial Input Output 1";
    public static string SerialInputOutput2 = "Serial Input Output 2";
    public static string Overall = "Overall";
    public static string DeviceTemperature = "Device Temperature";
    public static string DeviceTemperatureMonitoring = "Device Temperature Monitoring";
    /// <summary>
    /// SpeedMonitoring and SpeedMonitor further down hold different strings, so they stay separate
    /// keys.
    /// </summary>
    public static string SpeedMonitoring = "Speed Monitoring";
    public static string WorkingDistanceMonitoring = "Working Distance Monitoring";
    public static string OperationTime = "Operation Time";
    public static string PowerSupplyVoltage = "Power Supply Voltage";
    public static string StatusMenu = "Status Menu";
    public static string Diagnosis = "Diagnosis";
    public static string RemoteOperation = "Remote Operation";
    public static string AuxiliarySignals = "Auxiliary Signals";
    public static string GeneralSettings = "General Settings";
    public static string TemperatureCalibration = "Temperature Calibration";
    public static string ResistanceCalibration = "Resistance Calibration";
    public static string Media = "Media";
    public static string SensorCalibration = "Sensor Calibration";
    public static string MediaCalibration = "Media Calibration";
    public static string ConcentrationConversion = "Concentration Conversion";
    public static string Display = "Display";
    public static string PeakSelection = "Peak Selection";
    public static string LevelCorrection = "Level Correction";
    public static string SimulationSettings = "Simulation Settings";
    public static string GeneralDiagnosis = "General Diagnosis";
    public static string ShortCircuitDetection = "Short Circuit Detection";
    public static string LaserAndLocator = "Laser & Locator";
    public static string Locator = "Locator";
    public static string InterfaceSettings = "Interface Settings";
    public static string DisplayConfiguration = "Display Configuration";
    /// <summary>
    /// The value reads "Relays Settings" with a plural, unlike the singular field name.
    /// </summary>
    public static string RelaySettings = "Relays Settings";
    public static string InputSettings = "Input Settings";
    public static string ErrorIndication = "Error Indication";
    /// <summary>
    /// The value is only "Password", without the Settings suffix in the field name.
    /// </summary>
    public static string PasswordSettings = "Password";
    /// <summary>
    /// The value is the plural "Licensed Features", while the field name is singular.
    /// </summary>
    public static string LicenseFeature = "Licensed Features";
    public static string SpeedMonitor = "Speed Monitor";
    public static string StandstillMonitor = "Standstill Monitor";
    public static string DirectionMonitor = "Direction Monitor";
    public static string PositionSettings = "Position Settings";
    public static string EncoderSettings = "Encoder Settings";
    /// <summary>
    /// ElectrticalInterfaceSettings and MechnicalInterfaceSettings must be referenced with the
    /// spelling of the field names as they stand, while their values are spelled out normally.
    /// </summary>
    public static string ElectrticalInterfaceSettings = "Electrical Interface Settings";
    public static string MechnicalInterfaceSettings = "Mechanical Interface Settings";
    public static string ChannelSettings = "Channel Settings";
    /// <summary>
    /// Numbering starts at 0 and the value puts an X before the digit, so MeasurementChannel2
    /// yields "Measurement Channel X2".
    /// </summary>
    public static string MeasurementChannel0 = "Measurement Channel X0";
    public static string MeasurementChannel1 = "Measurement Channel X1";
    public static string MeasurementChannel2 = "Measurement Channel X2";
    public static string MeasurementChannel3 = "Measurement Channel X3";
}
