using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Tiles;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources.Mapping
{
    /// <summary>
    /// Maps tiles with inactive sources (<see cref="ITileContentSource.IsActive"/> is <see langword="false"/>)
    /// to the most similar active sources, using ambiguous metadata and name.
    /// 
    /// Ambiguous metadata mapping is done by maintaining a list of passing sources for each source type.
    /// The list is gradually filtered by the metadata.
    /// Exact mapping may be achieved by comparing source names to the filtered lists.
    /// As a result two list may occur:
    /// * a list of ambiguously mappable sources ( more than one result remaining after name comparison ) - <see cref="GetInconclusiveSignalMappings"/>
    /// * a list of definitely mappable sources ( exactly one result remaining after name comparison )
    /// 
    /// If the total number of items (tile-source-mapping) in both lists exceeds one, a modal user dialog may appear,
    /// asking for confirmation.
    /// Therefore <see cref="HasInconclusiveMappings"/> can be used to test whether the aforementioned dialog should be opened.
    ///
    /// Inconclusive mappings can be accessed using <see cref="GetInconclusiveSignalMappings"/> and <see cref="GetInconclusiveIoddParameterMappings"/> respectively.
    /// After a mapping was applied using <see cref="ApplyMapping(ITileContentSource, ITileContentSource)"/>,
    /// all other mappings for the same output value should be thrown away. If there are unmapped inconclusive
    /// tiles remaining, it might be because the respective TileContentSource is used multiple times. This is a valid situation and the TileContentSource most likely should be used in both tiles.
    ///
    /// After all inactive outputs were mapped, the conclusive mappings are ready to be applied, according to mappings of original input sources of inactive output sources.
    /// As a result, oll inactive inputs should also be mapped. This is true, because they are either assigned to their None instances before map process started, or get assigned when a corresponding output is assigned.
    /// * inactive signals (active == false) don't have their own mappings, and appear in one or multiple outputs, also inactive
    /// * inactive parameters (active == false) could either appear with other inactive parameters exclusively in inactive output(s),
    /// or be assigned to some ioddParameter inputs and eventually be assigned to other ioddParameter outputs.
    /// </summary>
    public interface IInactiveSourceTilesMapper
    {
        /// <summary>
        /// True when some tile still has more than one candidate source after name comparison;
        /// callers use it to decide whether to show the dialog.
        /// </summary>
        bool HasInconclusiveMappings { get; }
        /// <summary>
        /// Replaces targetSource with newSource. Afterwards drop the other mappings for the same
        /// output, and call ApplyConclusiveMappings only once all inactive outputs are mapped.
        /// </summary>
        void ApplyMapping(ITileContentSource targetSource, ITileContentSource newSource);
        /// <summary>
        /// Signal and Iodd parameter mappings are kept apart; each entry lists every tile that
        /// shares the result.
        /// </summary>
        ITileSourceMappingData<ISignalContentSource>[] GetInconclusiveSignalMappings();
        ITileSourceMappingData<IParameterContentSource>[] GetInconclusiveIoddParameterMappings();

        // !! When applying ambiguous mappings it is important to make sure, that we don't adjust the reference during iteration
        void ApplyConclusiveMappings();
    }
}
