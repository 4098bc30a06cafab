/*
 * Pairs a visibility condition with chart settings for one numeric signal, and chooses which of
 * several such pairs drives a single line-over-time chart. Each ConditionalChartSource turns its
 * condition's VisibilityChanged into a change notification for IsActive. The selector subscribes
 * to those notifications in Init and rebuilds the chart from the first active source. Init must be
 * called after construction, because the constructor attaches no handlers. Disposing the selector
 * disposes every source, and each source then detaches from and disposes its condition.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Ralrarex.Visuals.ChartArea.Charts.Axes;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.OverTime;
using Ralrarex.Visuals.ChartArea.Charts.Sliders;
using Ralrarex.Visuals.ChartArea.Charts.Types.Interfaces;
using Ralrarex.Visuals.ChartArea.Components;
using Ralrarex.Visuals.ChartArea.Types.Interfaces;
using Ralrarex.Visuals.SensorPlugin;
using Ralrarex.Visuals.SensorPlugin.VisibilityConditions;
using Caliburn.Micro;
using MoreLinq;
// The device model's conditions (VisibilityConditions), as the plugins pass them; SensorPlugin has older ones of the same names.
using IVisibilityCondition = Ralrarex.Visuals.SensorPlugin.VisibilityConditions.IVisibilityCondition;
using VisibilityChangedEventArgs = Ralrarex.Visuals.SensorPlugin.VisibilityConditions.VisibilityChangedEventArgs;

namespace Ralrarex.Visuals.Utils;

public class ConditionalChartSource : PropertyChangedBase, IDisposable
{
    private readonly IVisibilityCondition _condition;

    public ConditionalChartSource(IVisibilityCondition condition)
    {
        _condition = condition;
        // The handler stays attached until Dispose, where the source also disposes the condition
        // it was given.
        _condition.VisibilityChanged += Condition_VisibilityChanged;
    }

    public bool IsActive => _condition.IsFulfilled;

    public double AxisYMinRange { get; set; }

    public double AxisYMaxRange { get; set; }

    public Common.Utils.Unit AxisYUnit { get; set; }

    public Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric.INumericSignal Signal { get; set; }

    /// <summary>
    /// Range sliders added to the chart while this source is shown.
    /// </summary>
    public ChartRangeSliderConfig[] RangeSliders { get; set; }

    public void Dispose()
    {
        _condition.VisibilityChanged -= Condition_VisibilityChanged;
        _condition.Dispose();
    }

    /// <summary>
    /// The event args are not inspected; listeners re-read IsFulfilled through IsActive.
    /// </summary>
    private void Condition_VisibilityChanged(object sender, VisibilityChangedEventArgs e) =>
        NotifyOfPropertyChange(nameof(IsActive));
}


public class ConditionalChartSourceSelector : IDisposable
{
    private readonly ConditionalChartSource[] _sources;
    private readonly ILineOverTimeChartAreaViewModel _targetChart;
    private ConditionalChartSource _currentSource;

    public ConditionalChartSourceSelector(ILineOverTimeChartAreaViewModel targetChart,
        IEnumerable<ConditionalChartSource> sources)
    {
        _targetChart = targetChart;
        _sources = sources.ToArray();
    }

    public void Dispose() =>
        _sources.ForEach(x =>
        {
            x.PropertyChanged -= Source_OnPropertyChanged;
            x.Dispose();
        });

    public void Init()
    {
        // Subscribing before the first SetChartSource lets any later condition change trigger a
        // reselection.
        _sources.ForEach(x => { x.PropertyChanged += Source_OnPropertyChanged; });
        SetChartSource();
    }

    private void Source_OnPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        if (e.PropertyName != nameof(ConditionalChartSource.IsActive))
        {
            return;
        }

        // While a source is shown, changes from other sources are ignored, so another source
        // becoming active takes over only once the current one turns inactive. With nothing shown,
        // any source's change triggers a reselection.
        if (_currentSource != null && sender != _currentSource)
        {
            return;
        }

        SetChartSource();
    }

    private void SetChartSource()
    {
        // Array order acts as priority, so the first source whose condition holds wins. The result
        // is null if none holds.
        _currentSource = _sources.FirstOrDefault(x => x.IsActive);
        var signalName = _currentSource?.Signal.Name;

        _targetChart.AutoScaleYIsActive = false;
        // With no source, the range becomes 0 to 0, the label null, the unit None and the title "
        // over Time".
        _targetChart.SetAxisYRangeByCode(_currentSource?.AxisYMinRange ?? 0, _currentSource?.AxisYMaxRange ?? 0);
        _targetChart.AxisYLabel = signalName;
        _targetChart.AxisYUnit = _currentSource?.AxisYUnit ?? Common.Utils.Unit.None;
        _targetChart.Title = signalName + " over Time";
        _targetChart.ResetAxisYRange();
        // Old graphs and sliders are cleared before the null check, so having no active source
        // leaves an empty chart.
        _targetChart.ClearGraphs();
        _targetChart.ClearRangeSliders();

        if (_currentSource == null) return;

        var dataSource = new NumericSignalOverTimeDataSource(_currentSource.Signal, 1);
        _targetChart.AddGraph(signalName, dataSource, SignalColors.OverTimeValueColor);
        // A null RangeSliders adds no sliders.
        _currentSource.RangeSliders?.ForEach(config =>
        {
            var slider = _targetChart.AddRangeSlider(config);

            slider.IsInnerBandVisible = config.IsBackgroundInsideFilled;
            slider.IsOuterBandVisible = config.IsBackgroundOutsideFilled;
        });
    }
}
