/*
 * Shows a numeric source value as a selectable entry in a combo box and writes the user's choice
 * back to the source. The choices come from SingleValuesMetaData on the tile content source, which
 * pairs each value with a display name. When the source changes, SelectedValue is updated while a
 * guard flag is set. When the user changes SelectedValue, WriteValue runs and reports progress
 * through TaskProgressIndicator.
 */
using Ralrarex.Common.EventHandling;
using Ralrarex.Common.Import.DataItem;
using Ralrarex.Common.Logging;
using Ralrarex.Common.MetaData;
using Ralrarex.Common.Signals;
using Ralrarex.Common.Utils;
using MoreLinq;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicator;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.Shared;
using Ralrarex.Visuals.UserControls.ViewModels;
using Ralrarex.Visuals.Utils;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.ComboBox
{
    [Indicator(typeof(NumericPdoWithSubstituteValues), true)]
    [DisplayName("Selection indicator")]
    public class ComboBoxIndicatorViewModel : NumericPdoIndicatorViewModelBase, IHaveTaskProgressIndicator
    {
        private static readonly ILogger ActualLogger = Logger<ComboBoxIndicatorViewModel>.Create();

        public TaskProgressIndicatorViewModel TaskProgressIndicator { get; } = new TaskProgressIndicatorViewModel(true, 1000);

        private object _selectedValue;
        /// <summary>
        /// True only while OnSourceValueChanged is copying Content into SelectedValue.
        /// </summary>
        private bool _updatingFromSource;

        public ComboBoxIndicatorViewModel(IndicatorConstructionParameters parameters) : base(parameters)
        {
            // The condition skips WriteValue while _updatingFromSource is set, so only changes
            // made outside a source update are written back.
            new PropertyChangedDistributor(this).Add(nameof(SelectedValue), () => !_updatingFromSource, WriteValue);
            InitItems(parameters.TileContentSource);
        }
        
        public ObservableCollection<KeyValuePair<object, string>> Items { get; set; }

        public object SelectedValue
        {
            get { return _selectedValue; }
            set { Set(ref _selectedValue, value); }
        }

        protected override ILogger Logger { get { return ActualLogger; } }

        protected void WriteValue()
        {
            // The state is InProgress during the write, then Successful or Failed depending on the
            // bool that TryWriteFunc returns.
            TaskProgressIndicator.State = TaskProgressIndicatorViewModel.StateEnum.InProgress;
            bool success = TryWriteFunc(SelectedValue);
            TaskProgressIndicator.State = success ? TaskProgressIndicatorViewModel.StateEnum.Successful : TaskProgressIndicatorViewModel.StateEnum.Failed;
        }

        protected override void OnSourceValueChanged(bool valueChanged)
        {
            if (!valueChanged) return;

            // Without this flag, copying the source value would raise a change and send that same
            // value back as a write.
            _updatingFromSource = true;
            SelectedValue = Content;
            _updatingFromSource = false;
        }

        private void InitItems(ITileContentSource tileContentSource)
        {
            var hasMetaData = tileContentSource as IHaveMetaData;
            if (hasMetaData == null)
            {
                // Items stays null when the source carries no metadata.
                return;
            }

            var singleValuesMetaData = hasMetaData.MetaData.FirstOfType<SingleValuesMetaData>();
            if (singleValuesMetaData == null)
            {
                return;
            }

            // ToDictionary throws if two entries share a Value, so each value must appear only
            // once.
            Items = new ObservableCollection<KeyValuePair<object, string>>(singleValuesMetaData.Values.ToDictionary(x => (object)x.Value, x => x.Name));
        }
    }
}
