/*
 * Finds replacements for tiles whose content source is inactive. Tiles are grouped by their
 * current source, and each group key is matched against the active sources of the same kind to
 * produce a mapping result. Signal results and parameter results are each built once, on first
 * access, and then cached, so every later query and apply call uses the same results and the same
 * tile arrays. A result is conclusive when its best candidate reaches the threshold, and
 * ApplyConclusiveMappings applies all of those at once. Inconclusive results are left for a manual
 * choice, which ApplyMapping then applies to one group.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.Utils.Mapping;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Tiles;
using MoreLinq;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources.Mapping
{
    public class InactiveSourceTilesMapper : IInactiveSourceTilesMapper
    {
        /// <summary>
        /// Each group key is one inactive source, and its elements are the tiles that showed that
        /// source when the mapper was built. Changing a tile's source later does not regroup the
        /// tiles.
        /// </summary>
        private readonly IGrouping<ITileContentSource, ITileViewModel>[] _groupedInactiveSourceTiles;
        private readonly IIoddParameterMapperFactory _ioddParameterMapperFactory;
        private readonly double _matchPercentageThreshold;
        private readonly ISignalMapperFactory _signalMapperFactory;
        private readonly ITreeSourceCollection _sourceCollection;
        /// <summary>
        /// Stays null until IoddParameterMappingResults is first read, and is then reused.
        /// </summary>
        private List<ITileSourceMappingData<IParameterContentSource>> _ioddParameterMappingResults;
        private List<ITileSourceMappingData<ISignalContentSource>> _signalMappingResults;

        public InactiveSourceTilesMapper(
            ISignalMapperFactory signalMapperFactory,
            IIoddParameterMapperFactory ioddParameterMapperFactory,
            ITileViewModel[] inactiveSourceTiles,
            ITreeSourceCollection sourceCollection,
            double matchPercentageThreshold)
        {
            _signalMapperFactory = signalMapperFactory;
            _ioddParameterMapperFactory = ioddParameterMapperFactory;
            _sourceCollection = sourceCollection;
            _groupedInactiveSourceTiles = inactiveSourceTiles
                .GroupBy(x => x.TileContentSource)
                .ToArray();
            _matchPercentageThreshold = matchPercentageThreshold;
        }

        /// <summary>
        /// The inactive PDI signals are matched against active input signals, and the inactive
        /// non-PDI signals are matched against active output signals. The predicate tests the
        /// inactive group key, not the candidate.
        /// </summary>
        private List<ITileSourceMappingData<ISignalContentSource>> SignalMappingResults
        {
            get
            {
                if (_signalMappingResults == null)
                {
                    _signalMappingResults = new List<ITileSourceMappingData<ISignalContentSource>>();
                    var inputSignalSources = _sourceCollection.GetInputSources().OfType<ISignalContentSource>();
                    _signalMappingResults.AddRange(MapSources(
                        inputSignalSources,
                        x => x.IsPdiSignal,
                        _signalMapperFactory.Create));
                    var outputSignalSources = _sourceCollection.GetOutputSources().OfType<ISignalContentSource>();
                    _signalMappingResults.AddRange(MapSources(
                        outputSignalSources,
                        x => !x.IsPdiSignal,
                        _signalMapperFactory.Create));
                }

                return _signalMappingResults;
            }
        }

        private List<ITileSourceMappingData<IParameterContentSource>> IoddParameterMappingResults
        {
            get
            {
                if (_ioddParameterMappingResults == null)
                {
                    _ioddParameterMappingResults = new List<ITileSourceMappingData<IParameterContentSource>>();
                    // Parameter candidates come from the whole collection, and no inactive
                    // parameter source is filtered out.
                    var ioddParameterSource = _sourceCollection.GetSourceCollection().OfType<IParameterContentSource>();
                    _ioddParameterMappingResults.AddRange(MapSources(
                        ioddParameterSource,
                        x => true,
                        _ioddParameterMapperFactory.Create));
                }

                return _ioddParameterMappingResults;
            }
        }

        /// <summary>
        /// Reading this builds both cached result lists if they do not already exist.
        /// </summary>
        public bool HasInconclusiveMappings =>
            GetInconclusiveSignalMappings().Any() ||
            GetInconclusiveIoddParameterMappings().Any();

        public void ApplyMapping(ITileContentSource targetSource, ITileContentSource newSource)
        {
            // The match uses ==, which compares references here, so targetSource must be the same
            // instance as the group key. If no group matches, nothing changes.
            var groupedInactiveSourceTile = _groupedInactiveSourceTiles
                .FirstOrDefault(x => x.Key == targetSource);
            if (groupedInactiveSourceTile != null)
                groupedInactiveSourceTile.ForEach(x => SetNewSource(x, newSource));
        }

        public ITileSourceMappingData<ISignalContentSource>[] GetInconclusiveSignalMappings()
        {
            return SignalMappingResults
                .Where(x => !IsConclusive(x))
                .ToArray();
        }

        public ITileSourceMappingData<IParameterContentSource>[] GetInconclusiveIoddParameterMappings()
        {
            return IoddParameterMappingResults
                .Where(x => !IsConclusive(x))
                .ToArray();
        }

        public void ApplyConclusiveMappings()
        {
            SignalMappingResults.Where(IsConclusive)
                .ForEach(ApplyBestCandidate);
            IoddParameterMappingResults
                .Where(IsConclusive)
                .ForEach(ApplyBestCandidate);
        }

        /// <summary>
        /// If the threshold is 80, a best candidate at 80 is conclusive and one at 79.9 is not.
        /// When there is no best candidate at all, the result is inconclusive, so it shows up in
        /// the lists offered for a manual choice.
        /// </summary>
        private bool IsConclusive(ITileSourceMappingData<ITileContentSource> tileSourceMappingData)
        {
            return tileSourceMappingData.MappingResult.BestCandidate != null &&
                   tileSourceMappingData.MappingResult.BestCandidate.MatchPercentage >= _matchPercentageThreshold;
        }

        private void ApplyBestCandidate(ITileSourceMappingData<ITileContentSource> mappingData)
        {
            // Each level can be null, and a missing candidate item leaves the tiles unchanged.
            if (mappingData?.MappingResult?.BestCandidate?.CandidateItem == null) return;
            mappingData.Tiles.ForEach(x => SetNewSource(x, mappingData.MappingResult.BestCandidate.CandidateItem));
        }

        private void SetNewSource(ITileViewModel tile, ITileContentSource newSource)
        {
            tile.TileContentSource = newSource;
        }

        /// <summary>
        /// One mapper is built per call from the active candidates. Groups whose key is not a T are
        /// skipped, so a signal group is ignored in the parameter pass and the other way round.
        /// </summary>
        private IEnumerable<ITileSourceMappingData<T>> MapSources<T>(
            IEnumerable<T> sources,
            Func<T, bool> isCorrectSourceFunc,
            Func<IEnumerable<T>, IMapper<T>> getMapperFunc)
            where T : ITileContentSource
        {
            // Only active sources become candidates, so an inactive source is never mapped to
            // another inactive source.
            var mapper = getMapperFunc(sources.Where(x => x.IsActive).ToArray());
            var resultCollector = new List<ITileSourceMappingData<T>>();
            foreach (var group in _groupedInactiveSourceTiles)
            {
                if (!(group.Key is T source) || !isCorrectSourceFunc(source)) continue;
                var result = mapper.Map(source);
                // The tiles are copied into an array so that each result keeps the tiles that were
                // grouped when the mapping ran.
                var tiles = group.ToArray();
                resultCollector.Add(new TileSourceMappingData<T>(result, tiles));
            }

            return resultCollector;
        }
    }
}
