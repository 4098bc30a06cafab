/*
 * Builds the view for one original source: all its candidates as view models, with the best one
 * preselected.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Ralrarex.Common.Utils.Mapping;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Tiles;
using Caliburn.Micro;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources.Mapping
{
    public class SourceMappingViewModel : PropertyChangedBase
    {
        public SourceMappingViewModel(IMappingResult<ITileContentSource> mappingResult)
        {
            if (mappingResult is null)
            {
                throw new ArgumentNullException(nameof(mappingResult));
            }

            InactiveSource = new(mappingResult.OriginalItem);
            Candidates = new ObservableCollection<MappingCandidateViewModel>(mappingResult.Candidates.Select(x => new MappingCandidateViewModel(x)));
            if (mappingResult.BestCandidate != null)
            {
                // Matched by reference to the candidate item. Selection stays null when there is
                // no best candidate or none matches.
                SelectedCandidate = Candidates.FirstOrDefault(x => x.Source == mappingResult.BestCandidate.CandidateItem);
            }
        }

        public ObservableCollection<MappingCandidateViewModel> Candidates { get; }

        public SourceViewModel InactiveSource { get; }

        private MappingCandidateViewModel _selectedCandidate;

        public MappingCandidateViewModel SelectedCandidate
        {
            get => _selectedCandidate;
            // Set raises the change notification, so bound views follow the user's choice.
            set => Set(ref _selectedCandidate, value);
        }
    }
}
