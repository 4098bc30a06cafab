namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.Shared
{
    /// <summary>
    /// A simple IoddRanges alias interface.
    /// </summary>
    public interface ICanHaveScaleAndUnit
    {
        /// <summary>
        /// HasScaleAndUnit says whether UnitText and ScaleFactor are meaningful.
        /// </summary>
        bool HasScaleAndUnit { get; }
        string UnitText { get; }
        double ScaleFactor { get; }
    }
}
