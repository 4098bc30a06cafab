/*
 * Edits five consecutive colour ranges in the same way as the three-range editor, generalised.
 * SetMinMax sets the outer start and end, and watchers on each inner start copy it to the end of
 * the previous range so that ranges stay adjacent. A change to either outer bound re-runs
 * OnFillModeChanged. That method splits the selected fill mode, such as "10-20-40-20-10", into
 * percentages and places each inner start at the previous start plus that percentage of the span.
 * The last range fills to the outer end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.EventHandling;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Resources;
using Caliburn.Micro;
using MoreLinq;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.Shared
{
    public class Range5EditorViewModel : RangeEditorViewModel
    {
        private PropertyChangedDistributor _pcdRange1;
        private PropertyChangedDistributor _pcdRange2;
        private PropertyChangedDistributor _pcdRange3;
        private PropertyChangedDistributor _pcdRange4;
        private PropertyChangedDistributor _pcdRange5;

        public Range5EditorViewModel(IDashboardColors dashboardColors) : base(dashboardColors, 5)
        {
            Initialize();
        }

        public Range5EditorViewModel(IDashboardColors dashboardColors, RangeEditorData data) 
            : base(dashboardColors, data)
        {
            Initialize();
        }

        public override int NumRanges => 5;

        public IEnumerable<string> FillModes { get; private set; }

        public override void Dispose()
        {
            _pcdRange1?.Dispose();
            _pcdRange2?.Dispose();
            _pcdRange3?.Dispose();
            _pcdRange4?.Dispose();
            _pcdRange5?.Dispose();

            base.Dispose();
        }

        public override void SetMinMax(double min, double max)
        {
            // Setting these bounds fires OnMinMaxChanged through the watchers, so an active fill
            // mode is laid out again over the new span.
            Ranges[0].StartValue = min;
            Ranges[4].EndValue = max;
        }

        protected override void OnFillModeChanged()
        {
            base.OnFillModeChanged();
            // With no fill mode selected, the inner starts are not recalculated. The null entry in
            // FillModes selects this.
            if (string.IsNullOrEmpty(FillMode))
                return;

            var startMinValue = Ranges[0].StartValue;
            var rangeSize = (Ranges[4].EndValue - startMinValue) / 100d;
            // Splitting on commas, spaces and hyphens means "10-20-40-20-10" and "10, 20, 40, 20,
            // 10" both produce five parts. Fewer than four parts would make the indexing below
            // throw.
            var splits = FillMode.Split(',', ' ', '-');
            var split0 = double.Parse(splits[0]);
            var split1 = double.Parse(splits[1]);
            var split2 = double.Parse(splits[2]);
            var split3 = double.Parse(splits[3]);
            var split4 = double.Parse(splits[4]);
            // Tracing "10-20-40-20-10" over 0 to 100 with rangeSize 1: the inner starts become 10,
            // 30, 70 and 90. OnStartChanged then sets the ends of ranges 1 to 4 to those same
            // values.
            Ranges[1].StartValue = rangeSize * split0 + startMinValue;
            Ranges[2].StartValue = rangeSize * split1 + Ranges[1].StartValue;
            Ranges[3].StartValue = rangeSize * split2 + Ranges[2].StartValue;
            Ranges[4].StartValue = rangeSize * split3 + Ranges[3].StartValue;
        }

        private void Initialize()
        {
            FillModes = new string[] {null, "5-10-70-10-5", "5-15-60-15-5", "10-15-50-15-10", 
                "10-20-40-20-10", "10-25-30-25-10", "20-20-20-20-20"};

            // Activates indices 0 through 4 and deactivates anything beyond them.
            MoreLinq.MoreEnumerable.Index(Ranges).Apply(x => x.Value.IsActive = x.Key < 5);

            _pcdRange1 = new PropertyChangedDistributor(Ranges[0]);
            _pcdRange1.Add(() => Ranges[0].StartValue, OnMinMaxChanged);

            _pcdRange2 = new PropertyChangedDistributor(Ranges[1]);
            // Each inner start has its own watcher, with the index captured so that OnStartChanged
            // knows which previous range to close.
            _pcdRange2.Add(() => Ranges[1].StartValue, () => OnStartChanged(1));
            _pcdRange3 = new PropertyChangedDistributor(Ranges[2]);
            _pcdRange3.Add(() => Ranges[2].StartValue, () => OnStartChanged(2));
            _pcdRange4 = new PropertyChangedDistributor(Ranges[3]);
            _pcdRange4.Add(() => Ranges[3].StartValue, () => OnStartChanged(3));
            _pcdRange5 = new PropertyChangedDistributor(Ranges[4]);
            _pcdRange5.Add(() => Ranges[4].StartValue, () => OnStartChanged(4));
            _pcdRange5.Add(() => Ranges[4].EndValue, OnMinMaxChanged);
        }

        private void OnMinMaxChanged()
        {
            OnFillModeChanged();
        }

        private void OnStartChanged(int index)
        {
            // Valid only for index 1 to 4. Index 0 would address Ranges[-1], which is why range
            // 1's start is wired to OnMinMaxChanged instead.
            Ranges[index - 1].EndValue = Ranges[index].StartValue;
        }
    }
}
