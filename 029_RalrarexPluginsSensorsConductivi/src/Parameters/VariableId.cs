namespace Ralrarex.Plugins.Sensors.Conductivity.Parameters;

/// <summary>
/// The device variables the conductivity parameters name by constant.
/// </summary>
public static class VariableId
{
    public const string V_Adjustment_parameter = "V_Adjustment_parameter";
    public const string V_Cond_Input_Temp_Comp_Rng3 = "V_Cond_Input_Temp_Comp_Rng3";
    public const string V_Cond_Input_Temp_Comp_Rng4 = "V_Cond_Input_Temp_Comp_Rng4";
    public const string V_Meas_Mode = "V_Meas_Mode";
}
