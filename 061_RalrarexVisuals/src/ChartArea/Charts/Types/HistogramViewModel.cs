/*
 * Displays device histogram counts as bars using two bar series with the same bin count: one holds
 * the raw counts and the other holds the counts divided by the largest bin. Only the series
 * matching the selected Y scale type is attached to the chart. Bin counts come from the parameter
 * set as unsigned integers, are converted to doubles and written into the raw series, and the
 * normalized series is recomputed from it whenever the normalized scale is active.
 * Start/StopRefreshTrigger subscribe to and unsubscribe from parameter and bound bin-interval
 * change events, and the bound intervals drive the X axis ticks. Value annotations read the active
 * series through a delegate, and X axis tick and unit events keep them current.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.Resources;
using Ralrarex.Common.SensorPlugin;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Events;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.ChartArea.Charts.Axes;
using Ralrarex.Visuals.ChartArea.Charts.Data;
using Ralrarex.Visuals.ChartArea.Charts.Graphs.ValueAnnotation;
using Ralrarex.Visuals.ChartArea.Charts.Types.Interfaces;
using Ralrarex.Visuals.ChartArea.Configuration;
using ElvaRo.WPF.Charting;
using ElvaRo.WPF.Charting.SeriesXY;
using ScaleType = Ralrarex.Visuals.ChartArea.Charts.Axes.ScaleType;
using MoreLinq;

namespace Ralrarex.Visuals.ChartArea.Charts.Types;

public class HistogramViewModel : ChartViewModelBase, IHistogramViewModel, ICanResetData
{
    /// <summary>
    /// Read once in the constructor; it fixes the array length of both bar series and must be
    /// greater than zero.
    /// </summary>
    private readonly int _numberOfBins;
    private readonly IHistogramParameterSet _parameterSet;
    private readonly IDeviceCommand _resetDataCommand;

    private BarSeries _barSeries;
    /// <summary>
    /// Null until BindAxisXTicksToBinIntervals is called; it is only applied in StartRefreshTrigger
    /// and its change handler, so a binding made while running takes effect at the next start.
    /// </summary>
    private IHistogramBinIntervals _boundBinIntervals;

    private BarSeries _normalizedBarSeries;
    private IBarSeriesValueAnnotationBehaviour _valueAnnotationBehavior;

    public HistogramViewModel(IChartAxisConfig xAxisConfig, IChartAxisConfig yAxisConfig,
        IHistogramParameterSet parameterSet, IDeviceCommand resetDataCommand, ChartSetting chartSetting, IResourceManager resourceManager)
        : base(xAxisConfig, yAxisConfig, chartSetting, resourceManager)
    {
        _parameterSet = parameterSet;
        _resetDataCommand = resetDataCommand;

        // Must precede InitializeBarSeries, which validates this count and sizes both series with
        // it.
        _numberOfBins = _parameterSet.GetNumberOfBins();

        // Order matters: both series must exist before one is attached, values are then written
        // into the raw series, and the annotation behaviour needs the active series and both axes.
        InitializeBarSeries();
        CustomizeBarSeries();
        SetActiveBarSeries();
        UpdateValues();
        InitValueAnnotationBehaviour();

        // Hooked only after InitValueAnnotationBehaviour, because both handlers call into
        // _valueAnnotationBehavior.
        PrimaryAxisX.CustomizedMajorTicksChanged += PrimaryAxisX_CustomizedMajorTicksChanged;
        PrimaryAxisX.UnitChanged += PrimaryAxisX_UnitChanged;
    }

    private bool ScaleTypeIsNormalized => SelectedScaleTypeAxisYDescriptor.ScaleType == ScaleType.Normalized;
    private BarSeries ActiveBarSeries => ScaleTypeIsNormalized ? _normalizedBarSeries : _barSeries;

    public bool HasResetDataCommand => _resetDataCommand is not null;

    public override ScaleTypeDescriptor SelectedScaleTypeAxisYDescriptor
    {
        get => base.SelectedScaleTypeAxisYDescriptor;
        set
        {
            if (base.SelectedScaleTypeAxisYDescriptor == value) return; // Important if initial value is null!

            var lastScaleType = base.SelectedScaleTypeAxisYDescriptor.ScaleType;
            base.SelectedScaleTypeAxisYDescriptor = value;

            // A null selection is stored without switching series or rescaling.
            if (base.SelectedScaleTypeAxisYDescriptor is not null)
            {
                HandleNewScaleTypeSelection(lastScaleType);
            }
        }
    }

    public void ResetData()
    {
        // Does nothing when no reset command was supplied.
        _resetDataCommand?.SendCommand();
    }

    public override void Dispose()
    {
        PrimaryAxisX.CustomizedMajorTicksChanged -= PrimaryAxisX_CustomizedMajorTicksChanged;
        PrimaryAxisX.UnitChanged -= PrimaryAxisX_UnitChanged;

        _parameterSet.ValuesChanged -= ParameterSet_ValuesChanged;

        // Unhooks the annotation behaviour created in InitValueAnnotationBehaviour before the base
        // class is disposed.
        _valueAnnotationBehavior.DisposeValueAnnotation();

        base.Dispose();
    }

    public override void StartRefreshTrigger()
    {
        // Also render new values when the refresh was not active before
        UpdateValues();

        // Enables Y autoscaling while refreshing is active; StopRefreshTrigger turns it off again.
        AutoScaleYIsActive = true;
        _parameterSet.StartRefreshTrigger();
        // Removing before adding keeps a single subscription when StartRefreshTrigger is called
        // repeatedly; the same pattern is used for the bin intervals below.
        _parameterSet.ValuesChanged -= ParameterSet_ValuesChanged;
        _parameterSet.ValuesChanged += ParameterSet_ValuesChanged;

        if (_boundBinIntervals is not null)
        {
            // Applies the current intervals right away instead of waiting for their next change.
            UpdateFromBoundBinIntervals();
            _boundBinIntervals.ValuesChanged -= BoundBinIntervals_ValuesChanged;
            _boundBinIntervals.ValuesChanged += BoundBinIntervals_ValuesChanged;
        }
    }

    public override void StopRefreshTrigger()
    {
        // Pins the Y range currently shown so the chart keeps its view once autoscaling is
        // switched off.
        SetActualAxisYRangesAsDefault();

        AutoScaleYIsActive = false;
        _parameterSet.StopRefreshTrigger();
        _parameterSet.ValuesChanged -= ParameterSet_ValuesChanged;

        if (_boundBinIntervals is not null)
            _boundBinIntervals.ValuesChanged -= BoundBinIntervals_ValuesChanged;
    }

    public void BindAxisXTicksToBinIntervals(IHistogramBinIntervals histogramBinIntervals)
    {
        _boundBinIntervals = histogramBinIntervals;
    }

    protected override IEnumerable<IChartData> GetData()
    {
        // Reads the active series; normalized values are current because they are recomputed on
        // every bin update and on every switch to the normalized scale.
        var histogramData = new ChartHistogramBarsData(
            (ScaleTypeIsNormalized ? _normalizedBarSeries : _barSeries).Values
                .Select(bar => new HistogramBarData(bar.Value)));

        return new List<IChartData> { histogramData };
    }

    protected override AutoScaleDescriptor GetAutoScaleYDescriptor(AutoScaleDescriptor lastAutoScaleDescriptor)
    {
        var maxValue = GetMaxBarValue();

        // Example: raw bins with a largest count of 4 give an upper value of 10, so small counts
        // do not fill the whole axis; the normalized maximum is 1 whenever any bin is positive and
        // is kept as it is.
        if (!ScaleTypeIsNormalized && maxValue < 10)
            maxValue = 10;

        var autoScaleMarginPercentage = ScaleTypeIsNormalized ? 10 : 30;
        return new AutoScaleDescriptor(0, maxValue, 0, autoScaleMarginPercentage, _ => 0);
    }

    protected override void CustomizeAxes()
    {
        ChartConfigurator.CustomizeAsStaticHistogramAxisX(PrimaryAxisX);
        ChartConfigurator.CustomizeAsStaticAxis(PrimaryAxisY);
    }

    private void PrimaryAxisX_CustomizedMajorTicksChanged(object sender, EventArgs e)
    {
        UpdateCustomizedAxisMajorTicksOnAnnotations();
    }

    private void PrimaryAxisX_UnitChanged(object sender, UnitChangedEventArgs e)
    {
        UpdateAxisUnitOnAnnotations();
    }

    private void UpdateCustomizedAxisMajorTicksOnAnnotations()
    {
        _valueAnnotationBehavior.SetBinIntervalValues(PrimaryAxisX.CustomizedMajorTicks);
    }

    private void UpdateAxisUnitOnAnnotations()
    {
        _valueAnnotationBehavior.SetUnit(PrimaryAxisX.Unit);
    }

    private void InitValueAnnotationBehaviour()
    {
        _valueAnnotationBehavior = new BarSeriesAnnotationBehaviour(Lc, ChartConfigurator, PrimaryAxisX, PrimaryAxisY);
        _valueAnnotationBehavior.SetNumberOfBins(_numberOfBins);
        _valueAnnotationBehavior.SetBarSeries(() => ActiveBarSeries);
        _valueAnnotationBehavior.Enable();

        UpdateCustomizedAxisMajorTicksOnAnnotations();
        UpdateAxisUnitOnAnnotations();
    }

    private void SetActualAxisYRangesAsDefault()
    {
        PrimaryAxisY.SetRangeByCode(PrimaryAxisY.Minimum, PrimaryAxisY.Maximum);
    }

    private void SetBins(IEnumerable<double> values)
    {
        // All series changes are marshalled to the UI thread and batched between BeginUpdate and
        // EndUpdate.
        ChartUtils.ExecuteOnUiThread(() =>
        {
            Lc.BeginUpdate();

            // Each index addresses _barSeries.Values, so the sequence must not contain more values
            // than there are bins; ElementAt re-enumerates the sequence for each index.
            values.ForEach((value, index) => _barSeries.Values[index].Value = values.ElementAt(index));

            // The normalized copy is only refreshed while it is shown; HandleNewScaleTypeSelection
            // recomputes it when switching to it.
            if (ScaleTypeIsNormalized)
                UpdateNormalizedBarValues();

            Lc.EndUpdate();
        });
    }

    private void SetActiveBarSeries()
    {
        // Clearing first leaves exactly one bar series on the view.
        Lc.ViewXY.BarSeries.Clear();
        Lc.ViewXY.BarSeries.Add(ScaleTypeIsNormalized ? _normalizedBarSeries : _barSeries);
    }

    private void HandleNewScaleTypeSelection(ScaleType lastScaleType)
    {
        var newScaleType = SelectedScaleTypeAxisYDescriptor.ScaleType;
        // Example: switching between two non-normalized scale types keeps the raw series attached
        // and only rescales Y; any switch into or out of Normalized swaps the series.
        var barSeriesHasToBeChanged = newScaleType == ScaleType.Normalized || lastScaleType == ScaleType.Normalized;

        ChartUtils.ExecuteOnUiThread(() =>
        {
            Lc.BeginUpdate();

            if (barSeriesHasToBeChanged)
            {
                // Recomputed before attaching so the normalized series does not show values from
                // an earlier update.
                if (ScaleTypeIsNormalized)
                    UpdateNormalizedBarValues();

                SetActiveBarSeries();
            }

            AutoScaleAxisY();

            Lc.EndUpdate();

        });
    }

    private void UpdateValues()
    {
        if (_parameterSet == null) return;

        var binValues = GetBinValuesAsDoubles();

        SetBins(binValues);
    }

    private IEnumerable<double> GetBinValuesAsDoubles()
    {
        // Counts above 2^53 lose precision in the conversion to double.
        return _parameterSet.GetBinValues().Select(ulongValue => (double)ulongValue);
    }

    private void UpdateFromBoundBinIntervals()
    {
        if (_boundBinIntervals == null) return;

        // Ticks are placed at the interval values, so bins can have unequal widths on the axis.
        PrimaryAxisX.ManualAxisTickConfig = new NonEquidistantAxisTickConfig(_boundBinIntervals.GetValues());
        PrimaryAxisX.ApplyManualAxisTickCustomization();
    }

    private void InitializeBarSeries()
    {
        // Rejected before any series or UI work is created.
        if (_numberOfBins <= 0)
            throw new ArgumentOutOfRangeException("Number of bins is invalid (" + _numberOfBins + ")");

        ChartUtils.ExecuteOnUiThread(() =>
        {
            Lc.BeginUpdate();

            _barSeries = new BarSeries
            {
                AssignXAxisIndex = 0,
                AssignYAxisIndex = 0
            };

            _normalizedBarSeries = new BarSeries
            {
                AssignXAxisIndex = 0,
                AssignYAxisIndex = 0
            };

            _barSeries.Values = new BarSeriesValue[_numberOfBins];
            _normalizedBarSeries.Values = new BarSeriesValue[_numberOfBins];

            for (var i = 0; i < _numberOfBins; i++)
            {
                _barSeries.Values[i].Value = 0;
                // Bars are placed at integer positions 0 to bin count minus 1.
                _barSeries.Values[i].Location = i;
                _barSeries.Values[i].Text = CultureUtils.ToNumberString(_barSeries.Values[i].Value);

                _normalizedBarSeries.Values[i].Value = 0;
                _normalizedBarSeries.Values[i].Location = i;
                // Normalized labels use two decimals because their values lie between 0 and 1.
                _normalizedBarSeries.Values[i].Text = CultureUtils.ToNumberString(_normalizedBarSeries.Values[i].Value, "0.00");
            }

            Lc.EndUpdate();
        });
    }

    private void CustomizeBarSeries()
    {
        ChartUtils.ExecuteOnUiThread(() =>
        {
            Lc.BeginUpdate();
            ChartConfigurator.CustomizeBars(_barSeries);
            ChartConfigurator.CustomizeBars(_normalizedBarSeries);
            Lc.EndUpdate();
        });
    }

    private void UpdateNormalizedBarValues()
    {
        // Determine the maximum bar value
        var maxValue = double.MinValue;

        // First pass copies every raw entry into the normalized series and finds the largest raw
        // value. Example: raw values 2, 8, 4 give a maximum of 8 and normalized values 0.25, 1,
        // 0.5.
        for (var i = 0; i < _barSeries.ValuesCount; i++)
        {
            var barSeriesValue = _barSeries.Values[i];
            _normalizedBarSeries.Values[i] = barSeriesValue;

            if (barSeriesValue.Value > maxValue)
                maxValue = barSeriesValue.Value;
        }

        // With all bins at zero the copied zero values are kept as they are.
        if (maxValue <= 0)
            return;

        for (var i = 0; i < _barSeries.ValuesCount; i++)
        {
            // Divides in place after the copy, so only the values change; location and text stay
            // as copied.
            _normalizedBarSeries.Values[i].Value /= maxValue;
        }
    }

    /// <summary>
    /// Since there is always at least one bin, the result is a real bar value rather than
    /// double.MinValue.
    /// </summary>
    private double GetMaxBarValue()
    {
        var barSeries = ScaleTypeIsNormalized ? _normalizedBarSeries : _barSeries;
        var maxValue = double.MinValue;

        for (var i = 0; i < barSeries.Values.Length; i++)
        {
            if (barSeries.Values[i].Value > maxValue)
                maxValue = barSeries.Values[i].Value;
        }

        return maxValue;
    }

    /// <summary>
    /// The event payload is ignored; the values are read again from the parameter set.
    /// </summary>
    private void ParameterSet_ValuesChanged(object sender, ValueChangedEventArgs<IEnumerable<ulong>> e)
    {
        UpdateValues();
    }

    private void BoundBinIntervals_ValuesChanged(object sender, ValueChangedEventArgs<IEnumerable<float>> e)
    {
        // Reapplies the full interval list from the bound source whenever it changes.
        UpdateFromBoundBinIntervals();
    }
}
