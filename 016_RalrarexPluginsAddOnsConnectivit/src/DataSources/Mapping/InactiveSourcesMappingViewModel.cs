/*
 * Lets the user settle the mappings that the automatic pass left inconclusive. The constructor
 * reads the inconclusive signal and parameter results once, wraps each result in a
 * SourceMappingViewModel and sorts them by the name of the inactive source. Apply sends every row
 * that has a selected candidate back through the mapper, which sets that candidate on all tiles
 * grouped under the row's inactive source. Rows without a selection are skipped. The lists are
 * fixed at construction, so changes made later in the mapper do not show up here.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Caliburn.Micro;
using MoreLinq;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources.Mapping
{
    public class InactiveSourcesMappingViewModel : Screen
    {
        private readonly IInactiveSourceTilesMapper _inactiveSourceTilesMapper;

        public InactiveSourcesMappingViewModel(IInactiveSourceTilesMapper inactiveSourceTilesMapper)
        {
            _inactiveSourceTilesMapper = inactiveSourceTilesMapper;
            SignalMappingViewModels = new ObservableCollection<SourceMappingViewModel>(GetInconclusiveSignalVms());
            IoddParameterMappingViewModels =
                new ObservableCollection<SourceMappingViewModel>(GetInconclusiveIoddParameterVms());
        }

        public ObservableCollection<SourceMappingViewModel> SignalMappingViewModels { get; }

        public ObservableCollection<SourceMappingViewModel> IoddParameterMappingViewModels { get; }

        /// <summary>
        /// Signal rows are applied first, then parameter rows, and each row touches only its own
        /// tile group.
        /// </summary>
        public void Apply()
        {
            SignalMappingViewModels
                .Where(x => x.SelectedCandidate != null)
                .ForEach(x => ApplyMapping(x.InactiveSource.Source, x.SelectedCandidate.Source));
            IoddParameterMappingViewModels
                .Where(x => x.SelectedCandidate != null)
                .ForEach(x => ApplyMapping(x.InactiveSource.Source, x.SelectedCandidate.Source));
        }

        private IEnumerable<SourceMappingViewModel> GetInconclusiveSignalVms()
        {
            // These results come from the mapper's cache, so they match whatever
            // ApplyConclusiveMappings has already worked on.
            var mappingDatas = _inactiveSourceTilesMapper.GetInconclusiveSignalMappings();
            return mappingDatas
                .Select(x => new SourceMappingViewModel(x.MappingResult))
                .OrderBy(x => x.InactiveSource.Name);
        }

        private IEnumerable<SourceMappingViewModel> GetInconclusiveIoddParameterVms()
        {
            var mappingDatas = _inactiveSourceTilesMapper.GetInconclusiveIoddParameterMappings();
            return mappingDatas
                .Select(x => new SourceMappingViewModel(x.MappingResult))
                .OrderBy(x => x.InactiveSource.Name);
        }

        private void ApplyMapping(ITileContentSource targetSource, ITileContentSource newSource)
        {
            _inactiveSourceTilesMapper.ApplyMapping(targetSource, newSource);
        }
    }
}
