using System.Collections.Generic;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources
{
    /// <summary>
    /// Adds a root-and-children view to the flat lists of the base interface.
    /// </summary>
    public interface ITreeSourceCollection : IContentSourceCollection
    {
        /// <summary>
        ///     Gets a hierarchical list that contains root content sources with children
        /// </summary>
        IEnumerable<ITileContentSource> GetHierarchicalSourceCollection();
    }
}
