using System;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicator
{
    /// <summary>
    /// A saved tile names a source that the device's sources no longer hold.
    /// </summary>
    public class SourceNotFoundException : Exception
    {
        public SourceNotFoundException(string sourceId)
            : base($"The source {sourceId} was not found.")
        {
            SourceId = sourceId;
        }

        public string SourceId { get; }
    }
}
