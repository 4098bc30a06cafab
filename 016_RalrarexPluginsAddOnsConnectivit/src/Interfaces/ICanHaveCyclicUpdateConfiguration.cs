namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Interfaces
{
    /// <summary>
    /// Apply to the <see cref="IIndicatorConfigurationViewModel"/> instance, which processes data within a data-tile.
    /// </summary>
    public interface ICanHaveCyclicUpdateConfiguration
    {
        /// <summary>
        /// Holds the CyclicUpdate flag for the data that a tile processes.
        /// </summary>
        ICyclicUpdateConfiguration CyclicUpdateConfiguration { get; }
    }
}
