/*
 * Edits three consecutive colour ranges whose outer bounds come from SetMinMax. Property watchers
 * keep neighbouring ranges adjacent: moving the start of range 2 or 3 sets the end of the range
 * before it. Changing the outer start or end re-runs the fill-mode layout. When a fill mode such
 * as "15-35-50" is chosen, OnFillModeChanged places the inner boundaries at those percentages of
 * the full span, and through the watchers this also updates the adjoining ends.
 */
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.EventHandling;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Resources;
using Caliburn.Micro;
using MoreLinq;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.Shared
{
    public class Range3EditorViewModel : RangeEditorViewModel
    {
        private PropertyChangedDistributor _pcdRange1;
        private PropertyChangedDistributor _pcdRange2;
        private PropertyChangedDistributor _pcdRange3;

        public Range3EditorViewModel(IDashboardColors dashboardColors) : base(dashboardColors, 3)
        {
            Initialize();
        }

        public Range3EditorViewModel(IDashboardColors dashboardColors, RangeEditorData data) 
            : base(dashboardColors, data)
        {
            Initialize();
        }

        public override int NumRanges => 3;

        public IEnumerable<string> FillModes { get; private set; }

        public override void Dispose()
        {
            _pcdRange1?.Dispose();
            _pcdRange2?.Dispose();
            _pcdRange3?.Dispose();

            base.Dispose();
        }

        public override void SetMinMax(double min, double max)
        {
            // Only the outer bounds are set. The watchers on Ranges[0].StartValue and
            // Ranges[2].EndValue then re-run the fill-mode layout, so the inner boundaries follow.
            Ranges[0].StartValue = min;
            Ranges[2].EndValue = max;
        }

        protected override void OnFillModeChanged()
        {
            base.OnFillModeChanged();
            // A null or empty mode, the first FillModes entry, means manual editing, and the inner
            // boundaries are left as they are.
            if (string.IsNullOrEmpty(FillMode))
                return;

            var startMinValue = Ranges[0].StartValue;
            // This is one percent of the span. For example, a span of 0 to 200 gives 2.
            var rangeSize = (Ranges[2].EndValue - startMinValue) / 100d;
            var splits = FillMode.Split(',', ' ', '-');
            var split0 = double.Parse(splits[0]);
            var split1 = double.Parse(splits[1]);
            var split2 = double.Parse(splits[2]);
            // Tracing "15-35-50" over 0 to 200: range 2 starts at 2*15+0=30 and range 3 starts at
            // 2*35+30=100. The last range runs to the end, and the watchers set the end of range 1
            // to 30 and the end of range 2 to 100.
            Ranges[1].StartValue = rangeSize * split0 + startMinValue;
            Ranges[2].StartValue = rangeSize * split1 + Ranges[1].StartValue;
        }

        private void Initialize()
        {
            FillModes = new string[] {null, "15-35-50", "33-33-33", "50-35-15"};

            // Marks indices below 3 as active and any further entries as inactive.
            MoreLinq.MoreEnumerable.Index(Ranges).Apply(x => x.Value.IsActive = x.Key < 3);

            _pcdRange1 = new PropertyChangedDistributor(Ranges[0]);
            // The watcher handlers write to the other ranges. Those writes can raise further
            // watchers, for example a start change that sets a neighbour's end.
            _pcdRange1.Add(() => Ranges[0].StartValue, OnMinMaxChanged);

            _pcdRange2 = new PropertyChangedDistributor(Ranges[1]);
            _pcdRange2.Add(() => Ranges[1].StartValue, OnStart2Changed);

            _pcdRange3 = new PropertyChangedDistributor(Ranges[2]);
            _pcdRange3.Add(() => Ranges[2].StartValue, OnStart3Changed);
            _pcdRange3.Add(() => Ranges[2].EndValue, OnMinMaxChanged);
        }

        private void OnMinMaxChanged()
        {
            OnFillModeChanged();
        }

        private void OnStart2Changed()
        {
            Ranges[0].EndValue = Ranges[1].StartValue;
        }

        private void OnStart3Changed()
        {
            Ranges[1].EndValue = Ranges[2].StartValue;
        }
    }
}
