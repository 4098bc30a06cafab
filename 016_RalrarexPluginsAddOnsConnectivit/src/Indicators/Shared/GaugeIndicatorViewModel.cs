/*
 * Turns a numeric source value into a gauge reading: OnSourceValueChanged passes the raw content,
 * the scale factor, the offset and the current StringFormat to ValueHandler, which returns the
 * display text and calls back into HandleValue with the number. HandleValue updates the scale
 * configuration, the zero marker and Value. The text gets the unit appended for display, while the
 * copy button reads the text without the unit. OnConfigurationChanged rebuilds a Decimals watcher
 * each time Configuration is replaced, so the number format follows whichever configuration is
 * current.
 */
using System;
using System.Linq.Expressions;
using System.Windows.Media;
using Ralrarex.Common.EventHandling;
using Ralrarex.Common.Extensions;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicator;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.Shared.GaugeIndicatorConfiguration;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.Shared
{
    public abstract class GaugeIndicatorViewModel
        : IndicatorViewModel<object, GaugeIndicatorConfigurationViewModel>, ICanUseSharedConfiguration,
            IHaveCopyValueToClipboardButton
    {
        /// <summary>
        /// Watches Decimals on the current CommonConfiguration. It is null until
        /// OnConfigurationChanged first runs, which is why both Dispose and OnConfigurationChanged
        /// use a null check.
        /// </summary>
        private PropertyChangedDistributor _configUpdateTracker;
        private CopyValueToClipboardButtonViewModel _copyValueToClipboardButtonViewModel;
        private string _displayedValueWithUnit;
        private double _value;
        private bool _zeroMarkerVisible;
        private string _displayedValue;

        protected GaugeIndicatorViewModel(IndicatorConstructionParameters parameters) : base(parameters)
        {
            // Each registration pairs a shareable setting with a getter and setter that go through
            // Configuration on every call. They therefore reach whatever configuration is current
            // at that moment, including one later swapped in by UseSharedConfiguration.
            SharedSettings.Register(ShareableSettings.Decimals,
                () => Configuration.CommonConfiguration.Decimals,
                value => Configuration.CommonConfiguration.Decimals = value);
            SharedSettings.Register<string>(ShareableSettings.UnitText,
                () => Configuration.ScaleConfiguration.UnitText,
                value => Configuration.ScaleConfiguration.UnitText = value);
            SharedSettings.Register(ShareableSettings.ScaleFactor,
                () => Configuration.ScaleConfiguration.ScaleFactor,
                value => Configuration.ScaleConfiguration.ScaleFactor = value);
            SharedSettings.Register(ShareableSettings.Offset,
                () => Configuration.ScaleConfiguration.Offset,
                value => Configuration.ScaleConfiguration.Offset = value);
            // ValueBrush is read once here, so FillBrush keeps the brush that existed at
            // construction.
            FillBrush = this.ValueBrush;

            // The lambda reads _displayedValue when the copy happens. It copies the latest
            // formatted number without the unit text, not DisplayedValueWithUnit.
            CopyValueToClipboardButtonViewModel = new CopyValueToClipboardButtonViewModel(parameters.Clipboard, () => _displayedValue);
        }

        public double Value
        {
            get => _value;
            set => Set(ref _value, value);
        }

        public string DisplayedValueWithUnit
        {
            get => _displayedValueWithUnit;
            set => Set(ref _displayedValueWithUnit, value);
        }

        public bool ZeroMarkerVisible
        {
            get => _zeroMarkerVisible;
            set => Set(ref _zeroMarkerVisible, value);
        }

        public Brush FillBrush { get; }

        public Type SharedConfigurationType => typeof(GaugeIndicatorConfigurationViewModel);

        public CopyValueToClipboardButtonViewModel CopyValueToClipboardButtonViewModel
        {
            get => _copyValueToClipboardButtonViewModel;
            private set => Set(ref _copyValueToClipboardButtonViewModel, value);
        }

        public void UseSharedConfiguration(Interfaces.IIndicatorConfigurationViewModel configuration)
        {
            // Any configuration that is not a GaugeIndicatorConfigurationViewModel, null included,
            // is rejected with an exception instead of being assigned.
            if (!(configuration is GaugeIndicatorConfigurationViewModel viewModel))
                throw new ArgumentNullException(nameof(configuration));

            Configuration = viewModel;
        }

        public override void Dispose()
        {
            _configUpdateTracker?.Dispose();

            base.Dispose();
        }

        protected override void OnSourceValueChanged(bool valueChanged)
        {
            // HandleValue is passed as a callback, so Value and ZeroMarkerVisible are updated
            // during this call, before the unit is appended below.
            _displayedValue = ValueHandler.HandleDoubleValueAndGetDisplayString(Content, 
                Configuration.ScaleConfiguration.ScaleFactor, 
                Configuration.ScaleConfiguration.Offset,
                StringFormat, handleValue: HandleValue);

            // For example, "12.50" with unit "bar" gives "12.50 bar". A null, empty or whitespace
            // unit leaves the bare number, with no trailing space.
            DisplayedValueWithUnit = string.IsNullOrWhiteSpace(Configuration.ScaleConfiguration.UnitText)
                ? _displayedValue
                : _displayedValue + " " + Configuration.ScaleConfiguration.UnitText;
        }

        protected override void OnConfigurationChanged()
        {
            base.OnConfigurationChanged();

            // The old tracker is disposed first so that Decimals changes on a replaced
            // configuration stop reformatting this indicator. The immediate UpdateStringFormat
            // call makes the format match the new Decimals without waiting for a change.
            _configUpdateTracker?.Dispose();
            _configUpdateTracker = new PropertyChangedDistributor(Configuration.CommonConfiguration);
            _configUpdateTracker.Add(() => Configuration.CommonConfiguration.Decimals,
                UpdateStringFormat);
            UpdateStringFormat();
        }

        private void HandleValue(double value)
        {
            Configuration.ScaleConfiguration.HandleNewValue(value);
            // The marker shows only when zero lies strictly inside the scale. A scale of -10 to 50
            // shows it, while 0 to 50 or -20 to 0 does not. The check runs after HandleNewValue,
            // so it sees any start or end that call changed.
            ZeroMarkerVisible =
                Configuration.ScaleConfiguration.StartValue < 0d && Configuration.ScaleConfiguration.EndValue > 0d;

            Value = value;
        }

        private void UpdateStringFormat()
        {
            StringFormat = GetNumericValueStringFormat(Configuration.CommonConfiguration.Decimals);
        }
    }
}
