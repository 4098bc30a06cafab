namespace Ralrarex.Plugins.Sensors.Pxxx;

/// <summary>
/// The device variable and process data ids that several of the plugin's parameters and signals
/// name, in the form of the ids its models give inline.
/// </summary>
public static class VariableNames
{
    public const string AnalogOutputScale = "V_Analog_Output_Scale";

    public const string ProcessDataInSubIndex4 = "PI_ProcessDataIn_SubIndex4";
}
