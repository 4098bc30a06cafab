/*
 * Wraps one mapping candidate for display, keeping its match percentage and one row per criterion.
 */
using System.Collections.ObjectModel;
using Ralrarex.Common.Utils.Mapping;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Tiles;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources.Mapping
{
    public class MappingCandidateViewModel : SourceViewModel
    {
        public MappingCandidateViewModel(IMappingCandidate<ITileContentSource> mappingCandidate)
            : base(mappingCandidate.CandidateItem)
        {
            MatchPercentage = mappingCandidate.MatchPercentage;
            var fulfilled = mappingCandidate.FulfilledCriteria.Select(x => new MappingCriterionViewModel(x, mappingCandidate.OriginalItem, mappingCandidate.CandidateItem, true));
            var unfulfilled = mappingCandidate.UnfulfilledCriteria.Select(x => new MappingCriterionViewModel(x, mappingCandidate.OriginalItem, mappingCandidate.CandidateItem, false));
            // Rows from fulfilled and unfulfilled criteria are merged. The "Name" row sorts first
            // because true sorts above false when descending, and the rest follow alphabetically.
            Criteria = new ObservableCollection<MappingCriterionViewModel>(fulfilled.Concat(unfulfilled).OrderByDescending(x => x.Name == "Name").ThenBy(x => x.Name));
        }

        public ObservableCollection<MappingCriterionViewModel> Criteria { get; set; }

        public double MatchPercentage { get; }
    }
}
