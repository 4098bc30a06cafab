/*
 * Holds the string keys that identify help topics for this plugin's settings pages. Most keys
 * carry the EBxxx prefix and cover switch points and hysteresis, inputs and outputs, and encoder
 * filter, scale, preset, interpolation, square wave, temperature, unit and reference output
 * settings. Several topics come in pairs that differ only by a 40001 or 40010 suffix, each pair
 * member with its own key. The last three keys use the Visuals prefix instead. The fields are
 * plain static strings, not const, so a caller reads whatever value the field holds at that
 * moment.
 */
namespace Ralrarex.Plugins.Sensors.EBxxx.Help
{
    internal static class HelpIds
    {
        /// <summary>
        /// Ssc1 has switch points, hysteresis and logic keys, while Ssc2 and Ssc3 have only switch
        /// points and hysteresis.
        /// </summary>
        internal static string Ssc1SwitchPoints = "EBxxx.Ssc1SwitchPoints";
        internal static string Ssc1Hysteresis = "EBxxx.Ssc1Hysteresis";
        internal static string Ssc1Logic = "EBxxx.Ssc1Logic";
        internal static string Ssc2SwitchPoints = "EBxxx.Ssc2SwitchPoints";
        internal static string Ssc2Hysteresis = "EBxxx.Ssc2Hysteresis";
        internal static string Ssc3SwitchPoints = "EBxxx.SSc3SwitchPoints";
        internal static string Ssc3Hysteresis = "EBxxx.Ssc3Hysteresis";
        /// <summary>
        /// The key text, not the field name, is what gets passed on as the topic id, so renaming a
        /// field leaves the topic unchanged.
        /// </summary>
        internal static string InputOutputMode40001 = "EBxxx.InputOutputMode_40001";
        internal static string InputOutputMode40010 = "EBxxx.InputOutputMode_40010";
        internal static string InputOutputFunction = "EBxxx.InputOutputFunction";
        internal static string InputOutputStartupState40001 = "EBxxx.InputOutputStartupState_40001";
        internal static string InputOutputStartupState40010 = "EBxxx.InputOutputStartupState_40010";
        internal static string InputOutputTimes40001 = "EBxxx.InputOutputTimes_40001";
        internal static string InputOutputTimes40010 = "EBxxx.InputOutputTimes_40010";
        internal static string EncoderFilterSettings40001 = "EBxxx.EncoderFilterSettings_40001";
        internal static string EncoderFilterSettings40010 = "EBxxx.EncoderFilterSettings_40010";
        internal static string EncoderScaleSettings40001 = "EBxxx.EncoderScaleSettings_40001";
        /// <summary>
        /// Scale settings have a 40001 key and this unsuffixed key rather than a 40010 one.
        /// </summary>
        internal static string EncoderScaleSettings = "EBxxx.EncoderScaleSettings";
        /// <summary>
        /// The key text ends in EncoderScaleSettingsEB260, which differs from the field name.
        /// </summary>
        internal static string EB260ScaleSettings = "EBxxx.EncoderScaleSettingsEB260";
        internal static string EncoderPresetSettings = "EBxxx.EncoderPresetSettings";
        internal static string EncoderInterpolationSettings40001 = "EBxxx.EncoderInterpolationSettings_40001";
        internal static string EncoderInterpolationSettings40010 = "EBxxx.EncoderInterpolationSettings_40010";
        internal static string EncoderSquareWaveOutput = "EBxxx.EncoderSquareWaveOutput";
        internal static string EncoderSquareWaveNoMinEdgeOutput = "EBxxx.EncoderSquareWaveNoMinEdgeOutput";
        internal static string EncoderTemperaturSettings = "EBxxx.EncoderTemperatureSettings";
        internal static string EncoderUnitSettings40001 = "EBxxx.EncoderUnitSettings_40001";
        internal static string EncoderUnitSettings40010 = "EBxxx.EncoderUnitSettings_40010";
        internal static string EncoderReferenceOutput = "EBxxx.EncoderReferenceOutput";
        /// <summary>
        /// A separate key from EncoderReferenceOutput, so the two variants of the reference output
        /// page can point to different topics.
        /// </summary>
        internal static string EncoderReferenceOutputNoSignalPriority = "EBxxx.EncoderReferenceOutputNoSignalPriority";
        internal static string EccentricityCompensation = "EBxxx.EccentricityCompensation";
        internal static string Quality = "EBxxx.Quality";
        internal static string CmDeviceTemperature = "EBxxx.CmDeviceTemperature";
        internal static string CmWorkingDistance = "EBxxx.CmWorkingDistance";
        internal static string InputOutputDebounceTime = "EBxxx.InputOutputDebounceTime";

        /// <summary>
        /// These three keys are under the Visuals prefix rather than EBxxx, for the save and
        /// restore features.
        /// </summary>
        internal static string SaveAndRestoreDataStorage = "Visuals.DataStorage";
        internal static string SaveAndRestoreParameterImportExport = "Visuals.ParameterExport";
        internal static string SaveAndRestoreParameterSets = "Visuals.ParameterSetups";
    }
}
