/*
 * Stands in for a range editor when no ranges are used: a single shared instance with five
 * transparent, zero-width ranges for bindings to show, NumRanges of 0, a SetMinMax that ignores
 * its input, and persistent data that records only its type name.
 */
using System.Collections.Generic;
using System.Windows.Media;
using Ralrarex.Common.Persistance;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Resources;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.Shared
{
    public class NullRangeEditorViewModel : RangeEditorViewModelBase
    {
        public static readonly NullRangeEditorViewModel Instance = new NullRangeEditorViewModel(null);
        private readonly RangeEditorBaseData _data;

        private NullRangeEditorViewModel(IDashboardColors dashboardColors) : base(dashboardColors)
        {
            // Five entries are created even though NumRanges is 0, so consumers that index Ranges
            // still find items.
            Ranges = new RangeItemConfigurationViewModel[5];
            for (var i = 0; i < 5; i++)
                Ranges[i] = new RangeItemConfigurationViewModel(new RangeItemConfigurationData(), 
                    new List<SolidColorBrush>())
                {
                    Index = i, ColorBrush = Brushes.Transparent, StartValue = 0d, EndValue = 0d
                };

            // The data holds no ranges, only the type name, so persisting the null editor stores
            // no range values.
            _data = new RangeEditorBaseData {ViewModelType = typeof(NullRangeEditorViewModel).FullName};
        }

        public override int NumRanges => 0;

        public override void SetMinMax(double min, double max)
        {
        }

        public override PersistentData GetPersistentData() => _data;
    }
}
