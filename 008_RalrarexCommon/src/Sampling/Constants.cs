namespace Ralrarex.Common.Sampling;

/// <summary>
/// Sampling intervals intended for use in sensor plugins.
/// </summary>
public static class Constants
{
    /// <summary>
    /// 100 ms means ten signal samples per second; parameters are read once per second.
    /// </summary>
    public const int SignalSamplingIntervalMs = 100;
    public const int ParameterSamplingIntervalMs = 1000;
}
