namespace Ralrarex.Resources;

/// <summary>
/// Strings of the program's resources that the code reads by name.
/// </summary>
public static class Strings
{
    /// <summary>
    /// The deployment key of the chart library. No part holds it, so it has no value here.
    /// </summary>
    public static string Lck { get; }
}
