/*
 * Shows a single mapping criterion as a name, a fulfilled flag and, for value criteria only, a
 * value text. Other criteria leave Value null.
 */
using Ralrarex.Common.Utils.Mapping;
using Caliburn.Micro;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources.Mapping
{
    public class MappingCriterionViewModel : PropertyChangedBase
    {
        public MappingCriterionViewModel(IMappingCriterion<ITileContentSource> mappingCriterion, ITileContentSource originalItem, ITileContentSource candidate, bool fulfilled)
        {
            Fulfilled = fulfilled;
            Name = mappingCriterion.DisplayName;

            if (mappingCriterion is IValueMappingCriterion<ITileContentSource> valueMappabilityCriterion)
            {
                var value = valueMappabilityCriterion.GetValue(candidate)?.ToString();
                // A mismatch shows the candidate value next to the original's, such as "8 (≠ 16)".
                Value = Fulfilled ? value : $"{value} (≠ {valueMappabilityCriterion.GetValue(originalItem)})";
            }
        }

        public string Value { get; }

        public bool Fulfilled { get; }

        public string Name { get; }
    }
}
