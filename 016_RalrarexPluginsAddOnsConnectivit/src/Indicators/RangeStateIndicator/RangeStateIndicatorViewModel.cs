/*
 * Tile view model that shows a numeric source value as formatted text and colours it by the
 * configured ranges. Each source change goes through ValueHandler, which applies the scale's
 * factor, offset and unit to build DisplayValue and hands the numeric result to HandleValue.
 * Setting Value then recomputes ActiveRangeBrush through a listener on this object's own property
 * changes.
 */
using Ralrarex.Common;
using Ralrarex.Common.EventHandling;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicator;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.OverTimeChart;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.Shared;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Utils;
using Caliburn.Micro;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Media;


namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.RangeStateIndicator
{
    [Indicator(typeof(double), false)]
    [Indicator(typeof(float), false)]
    [Indicator(typeof(int),false)]
    [Indicator(typeof(uint), false)]
    [Indicator(typeof(short), false)]
    [Indicator(typeof(ushort), false)]
    [Indicator(typeof(long), false)]
    [Indicator(typeof(ulong), false)]
    [Indicator(typeof(byte), false)]
    [Indicator(typeof(INumericReadOnlyIoddParameter), false)]
    [DisplayName("Range state indicator")]
    public class RangeStateIndicatorViewModel : IndicatorViewModel<object, RangeStateIndicatorConfigurationViewModel>
    {
        public RangeStateIndicatorViewModel(IndicatorConstructionParameters parameters) : base(parameters)
        {
            // Listens to its own Value property so every new value selects the range colour again.
            _rangeBrushUpdater = new PropertyChangedDistributor(this);
            _rangeBrushUpdater.Add(nameof(Value), UpdateActiveRangeBrush);

            Init();
        }

        private readonly PropertyChangedDistributor _rangeBrushUpdater;

        private SolidColorBrush? _activeRangeBrush;
        private string? _displayValue;
        private double? _value;

        public double? Value { get => _value; set => Set(ref _value, value); }
        public string? DisplayValue { get => _displayValue; set => Set(ref _displayValue, value); }
        public SolidColorBrush? ActiveRangeBrush { get => _activeRangeBrush; set => Set(ref _activeRangeBrush, value); }

        public override void Dispose()
        {
            base.Dispose();

            _rangeBrushUpdater.Dispose();
        }

        protected override void OnSourceValueChanged(bool valueChanged)
        {
            DisplayValue = ValueHandler.HandleDoubleValueAndGetDisplayString(Content, Configuration.ScaleConfiguration.ScaleFactor, Configuration.ScaleConfiguration.Offset, StringFormat, Configuration.ScaleConfiguration.UnitText, value => this.HandleValue(value));
        }

        private void HandleValue(double value)
        {
            // The scale configuration sees each value before Value is set.
            Configuration.ScaleConfiguration.HandleNewValue(value);

            Value = value;
        }

        private void Init()
        {
            // Decimal places for the number format come from the scale's suggestion, or 0 when
            // there is no scale configuration.
            this.StringFormat = GetNumericValueStringFormat(Configuration.ScaleConfiguration?.SuggestedDecimals ?? 0);
        }

        private void UpdateActiveRangeBrush()
        {
            // Bounds are inclusive and the last matching active range wins, so with ranges 0–10
            // and 5–20 a value of 7 picks 5–20; a null Value matches nothing.
            var brush = Configuration.RangeConfiguration.Ranges.LastOrDefault(x => x.IsActive && x.StartValue <= Value && Value <= x.EndValue)?.ColorBrush as SolidColorBrush;

            // No match, or a brush that is not a SolidColorBrush, yields Transparent.
            var c0 = brush?.Color ?? Colors.Transparent;

            // A new brush is created only when the colour differs, so repeated values in the same
            // range raise no change.
            if (ActiveRangeBrush?.Color != c0)
            {
                ActiveRangeBrush = new SolidColorBrush(c0);
            }
        }
    }
}
