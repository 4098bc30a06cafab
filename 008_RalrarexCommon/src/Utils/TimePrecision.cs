/*
 * Time resolutions from milliseconds down to one hundred nanoseconds, listed from coarsest to
 * finest.
 */
namespace Ralrarex.Common.Utils
{
    /// <summary>
    /// Time DataType Precision.
    /// </summary>
    public enum TimePrecision
    {
        MilliSeconds,
        OneHundredMicroSeconds,
        TenMicroSeconds,
        MicroSeconds,
        OneHundredNanoSeconds
    }
}
