namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Interfaces
{
    // Interface for those signals that can take part into mapping logic
    internal interface ITileSignal
    {
        /// <summary>
        /// Source and Name are what mapping compares.
        /// </summary>
        string Source { get; }
        string Name { get; }
    }
}
