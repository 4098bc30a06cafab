namespace Ralrarex.Common.Import.IoLink;

/// <summary>
/// Predefined elements cannot be found by using "Id" (omitInLintForRss is used)
/// </summary>
public static class Constants
{
    /// <summary>
    /// These ids and indices must match the predefined IO-Link entries used to find them.
    /// </summary>
    public const string DirectParameters2Id = "V_DirectParameters_2";
    //Condition: index 1 schould be available in both 1.0 and 1.1 profiles, moreover index 0 is not allowed to be modified by SystemCommand
    public const int DirectParameters2Index = 1;
    public const string SystemCommandVariableId = "V_SystemCommand";
    public const int SystemCommandIndex = 2;
    /// <summary>
    /// Four consecutive indices, 16512 to 16515, one for each descriptor.
    /// </summary>
    public const int MdcDescriptor1Index = 16512;
    public const int MdcDescriptor2Index = 16513;
    public const int MdcDescriptor3Index = 16514;
    public const int MdcDescriptor4Index = 16515;
}
