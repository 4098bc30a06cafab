/*
 * Source of a value range: none, Iodd, or custom.
 */
namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.Shared
{
    public enum IoddRangeType
    {
        None,
        Iodd,
        Custom
    }
}
