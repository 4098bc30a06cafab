/*
 * Chooses and owns the range editor for an indicator from a mode string. Text starting with "3"
 * selects the three-range editor, text starting with "5" selects the five-range editor, and
 * anything else selects the shared null editor. The mode lives directly in the persistent data
 * object. A watcher on RangeMode swaps the editor whenever the mode changes and seeds the new
 * editor with the last bounds given to SetMinMax. Persistence round-trips the mode plus the
 * editor's own data.
 */
using System;
using System.Linq.Expressions;
using Ralrarex.Common.EventHandling;
using Ralrarex.Common.Persistance;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicator;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Interfaces;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Resources;
using Caliburn.Micro;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.Shared
{
    public class RangeConfigurationViewModel : IndicatorSubConfigurationItemBase, IDisposable
    {
        private readonly IDashboardColors _dashboardColors;
        private readonly RangeConfigurationData _data;
        private readonly PropertyChangedDistributor _pcd;
        private RangeEditorViewModelBase _rangeEditorViewModel;
        private double _rangeEndValue;
        private double _rangeStartValue;

        public RangeConfigurationViewModel() : this(null, null)
        {
        }

        public RangeConfigurationViewModel(IDashboardColors dashboardColors, RangeConfigurationData data)
        {
            _dashboardColors = dashboardColors;
            // The mode is stored in _data rather than in a field, so the default set below writes
            // into the object that GetPersistentData returns.
            _data = data ?? new RangeConfigurationData();
            if (RangeMode == null)
                RangeMode = "3-Ranges";

            // The watcher is created after the default mode is set, so that assignment does not
            // fire it. The explicit OnRangeModeChanged call creates the first editor instead.
            _pcd = new PropertyChangedDistributor(this);
            _pcd.Add(() => RangeMode, OnRangeModeChanged);
            OnRangeModeChanged();
        }

        public override string Name => "Range";

        /// <summary>
        /// Falls back to the null editor's transparent ranges so that bindings always get an array,
        /// even before an editor exists.
        /// </summary>
        public RangeItemConfigurationViewModel[] Ranges => RangeEditor?.Ranges ?? NullRangeEditorViewModel.Instance.Ranges;

        public string RangeMode
        {
            get => _data.RangeMode;
            set => Set(ref _data.RangeMode, value);
        }

        public bool RangesAreActive => !(RangeEditor is NullRangeEditorViewModel);

        public RangeEditorViewModelBase RangeEditor
        {
            get => _rangeEditorViewModel;
            set => Set(ref _rangeEditorViewModel, value);
        }

        public void Dispose()
        {
            _pcd?.Dispose();
            RangeEditor?.Dispose();
        }

        public override PersistentData GetPersistentData()
        {
            _data.ViewModelType = GetType().FullName;
            // Returns the same _data instance each time, updated with the type name and a fresh
            // snapshot from the current editor.
            _data.RangeEditor = (RangeEditorBaseData)RangeEditor?.GetPersistentData();
            return _data;
        }

        public override void FillPersistentData(PersistentData data)
        {
            if (!(data is RangeConfigurationData viewModelData))
                return;

            viewModelData.RangeEditor = (RangeEditorBaseData)RangeEditor?.GetPersistentData();
            viewModelData.RangeMode = _data.RangeMode;
        }

        public override void ReadPersistentData(PersistentData data)
        {
            if (!(data is RangeConfigurationData viewModelData))
                return;

            // If the mode changes, this fires OnRangeModeChanged and builds a default editor. The
            // next line then replaces it with one rebuilt from the stored data, so the restored
            // editor wins only because it is assigned second.
            RangeMode = viewModelData.RangeMode;
            RangeEditor = RangeEditorViewModelBase.Create(viewModelData.RangeEditor, _dashboardColors);
        }

        public void SetMinMax(double startValue, double endValue)
        {
            // The bounds are cached so that a later mode switch can pass them to the newly created
            // editor.
            _rangeStartValue = startValue;
            _rangeEndValue = endValue;
            RangeEditor.SetMinMax(startValue, endValue);
        }

        private void OnRangeModeChanged()
        {
            if (RangeMode?.StartsWith("3") ?? false)
                RangeEditor = new Range3EditorViewModel(_dashboardColors);
            else if (RangeMode?.StartsWith("5") ?? false)
                RangeEditor = new Range5EditorViewModel(_dashboardColors);
            else
                RangeEditor = RangeEditor = NullRangeEditorViewModel.Instance;

            // Before any SetMinMax call the cached bounds are both 0, so a new editor starts with
            // a span of 0 to 0.
            RangeEditor.SetMinMax(_rangeStartValue, _rangeEndValue);
            // Ranges and RangesAreActive are computed from RangeEditor, so they are announced
            // explicitly after the swap.
            NotifyOfPropertyChange(() => Ranges);
            NotifyOfPropertyChange(() => RangesAreActive);
        }
    }
}
