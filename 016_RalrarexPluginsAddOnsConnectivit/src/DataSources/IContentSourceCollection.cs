using System.Collections.Generic;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources
{
    /// <summary>
    /// Exposes a device's tile content sources as flat sequences, either all of them or only those
    /// of one role: output, input or identification.
    /// </summary>
    public interface IContentSourceCollection
    {
        /// <summary>
        ///     Gets a flat list of all content sources.
        /// </summary>
        IEnumerable<ITileContentSource> GetSourceCollection();

        /// <summary>
        ///     Gets a flat list of all content sources that represent outputs.
        /// </summary>
        IEnumerable<ITileContentSource> GetOutputSources();

        /// <summary>
        ///     Gets a flat list of all content sources that represent inputs.
        /// </summary>
        IEnumerable<ITileContentSource> GetInputSources();

        /// <summary>
        ///     Gets a flat list of all content sources that represent device identification.
        /// </summary>
        IEnumerable<ITileContentSource> GetIdentSources();
    }
}
