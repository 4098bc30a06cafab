/*
 * Plots a numeric or boolean signal as a rolling line chart of its latest 100 samples and shows
 * the formatted current value with its unit. The supported content types are listed in the
 * Indicator attributes. Each source change is formatted through ValueHandler using the configured
 * scale, offset and string format. The HandleValue callback appends a timestamped point on the UI
 * thread. A property-change tracker rebuilds the string format whenever Decimals changes, and it
 * is recreated each time the configuration object is replaced. Decimals, unit, scale and offset
 * are also registered as shareable settings.
 */
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;
using Ralrarex.Common.EventHandling;
using Ralrarex.Common.Signals;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicator;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.Shared;
using Caliburn.Micro;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.Sparkline {
    [System.ComponentModel.DisplayName("Sparkline indicator")]
    [Indicator(typeof(double))]
    [Indicator(typeof(float))]
    [Indicator(typeof(int))]
    [Indicator(typeof(uint))]
    [Indicator(typeof(short))]
    [Indicator(typeof(ushort))]
    [Indicator(typeof(long))]
    [Indicator(typeof(ulong))]
    [Indicator(typeof(byte))]
    //Boolean
    [Indicator(typeof(bool))]
    [Indicator(typeof(IBooleanReadOnlyIoddParameter))]
    //Numeric
    [Indicator(typeof(INumericReadOnlyIoddParameter))]
    public class SparklineIndicatorViewModel : IndicatorViewModel<object, SparklineIndicatorConfigurationViewModel>,
        IHaveCopyValueToClipboardButton {
        /// <summary>
        /// Window size: the chart is prefilled to this count, and HandleValue trims back to it.
        /// </summary>
        private const int MaxValues = 100;

        /// <summary>
        /// Watches Decimals on the current common configuration; replaced and disposed on every
        /// configuration change.
        /// </summary>
        private PropertyChangedDistributor _configUpdateTracker;

        private CopyValueToClipboardButtonViewModel _copyValueToClipboardButtonViewModel;

        /// <summary>
        /// The formatted value without unit; this is what the copy button puts on the clipboard.
        /// </summary>
        private string _displayedValue;

        private string _displayedValueWithUnit;

        public SparklineIndicatorViewModel(IndicatorConstructionParameters parameters) : base(parameters) {
            SourceCollection = new ObservableCollection<CustomElement>();

            // At design time a small random series of seven daily points stands in for live data.
            if (DesignerProperties.GetIsInDesignMode(new DependencyObject())) {
                var random = new Random();

                for (var i = 1; i <= 7; i++) {
                    SourceCollection.Add(new CustomElement {
                        ArgumentColumn = new DateTime(2000, 1, i),
                        ValueColumn = random.Next(20),
                        FilteringColumn = 1
                    });
                }
            } else {
                // Prefills 100 zero points 250 ms apart. The first is at now minus 24.75 s and the
                // last at now, so the chart starts as a full flat line.
                var currentTime = DateTime.Now.AddMilliseconds(-25000);
                for (var i = 1; i <= MaxValues; i++) {
                    SourceCollection.Add(new CustomElement {
                        ArgumentColumn = currentTime.AddMilliseconds(i * 250),
                        ValueColumn = 0,
                        FilteringColumn = 1
                    });
                }
            }

            // Getters and setters are lambdas, so they always act on whatever Configuration is
            // current when a shared setting is read or applied.
            SharedSettings.Register(ShareableSettings.Decimals, () => Configuration.CommonConfiguration.Decimals,
                value => { Configuration.CommonConfiguration.Decimals = value; });
            SharedSettings.Register(ShareableSettings.UnitText, () => Configuration.CommonConfiguration.UnitText,
                value => { Configuration.CommonConfiguration.UnitText = value; });
            SharedSettings.Register(ShareableSettings.ScaleFactor, () => Configuration.CommonConfiguration.ScaleFactor,
                value => { Configuration.CommonConfiguration.ScaleFactor = value; });
            SharedSettings.Register(ShareableSettings.Offset, () => Configuration.CommonConfiguration.Offset,
                value => { Configuration.CommonConfiguration.Offset = value; });

            LineBrush = ValueBrush;

            // The callback reads _displayedValue at copy time, so the latest value is copied
            // without the unit.
            CopyValueToClipboardButtonViewModel = new CopyValueToClipboardButtonViewModel(parameters.Clipboard, () => _displayedValue);
        }

        public IList SourceCollection { get; private set; }

        public string DisplayedValueWithUnit {
            get => _displayedValueWithUnit;
            set => Set(ref _displayedValueWithUnit, value);
        }

        public Brush LineBrush { get; private set; }

        public CopyValueToClipboardButtonViewModel CopyValueToClipboardButtonViewModel {
            get => _copyValueToClipboardButtonViewModel;
            set => Set(ref _copyValueToClipboardButtonViewModel, value);
        }

        public override void Dispose() {
            _configUpdateTracker?.Dispose();

            base.Dispose();
        }

        protected override void OnSourceValueChanged(bool valueChanged) {
            // Applies scale and offset, formats with StringFormat and hands the numeric result to
            // HandleValue to extend the chart.
            _displayedValue = ValueHandler.HandleDoubleValueAndGetDisplayString(Content, Configuration.CommonConfiguration.ScaleFactor,
                Configuration.CommonConfiguration.Offset, StringFormat, null, HandleValue);

            // The unit is appended after a space only when it is not blank.
            DisplayedValueWithUnit = string.IsNullOrWhiteSpace(Configuration.CommonConfiguration.UnitText) ? _displayedValue : _displayedValue + " " + Configuration.CommonConfiguration.UnitText;
        }

        protected override void OnConfigurationChanged() {
            base.OnConfigurationChanged();

            // The old tracker is disposed before a new one is made, so a replaced configuration no
            // longer triggers format updates.
            _configUpdateTracker?.Dispose();
            _configUpdateTracker = new PropertyChangedDistributor(Configuration.CommonConfiguration);

            _configUpdateTracker.Add(nameof(SparklineIndicatorCommonConfigurationViewModel.Decimals), UpdateStringFormat);

            // Runs once right away so the format matches the new configuration without waiting for
            // a Decimals change.
            UpdateStringFormat();
        }

        private void HandleValue(double value) {
            // The collection is bound to the chart, so changes are marshalled to the UI thread.
            Execute.OnUIThread(() => {
                SourceCollection.Add(new CustomElement {
                    ArgumentColumn = DateTime.Now,
                    ValueColumn = value,
                    FilteringColumn = 1
                });

                // Dropping the oldest point after each add keeps exactly MaxValues points once the
                // window is full.
                if (SourceCollection.Count > MaxValues) {
                    SourceCollection.RemoveAt(0);
                }
            });
        }

        private void UpdateStringFormat() {
            StringFormat = GetNumericValueStringFormat(Configuration.CommonConfiguration.Decimals);
        }
    }

    /// <summary>
    /// One chart row: time on the argument axis, the sample on the value axis, and a filtering
    /// column set to 1 on every point.
    /// </summary>
    public class CustomElement {
        public object ArgumentColumn { get; set; }

        public double ValueColumn { get; set; }

        public int FilteringColumn { get; set; }
    }
}
