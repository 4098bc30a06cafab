/*
 * Shows a horizontal bar chart with one bar per entry from the value function. Each bar is
 * labelled with its event count, and each entry's name is a custom tick on the Y axis. The
 * constructor creates the chart and calls Initialize, which configures the axes and then
 * subscribes to the device parameter. Every value change re-reads the entries, rebuilds the Y axis
 * ticks and replaces the bar values; the bar series itself is created once and reused. AutoScaleX
 * fits the X axis to the largest count, and Dispose unsubscribes before disposing the chart.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using ElvaRo.WPF.Charting.Axes;
using ElvaRo.WPF.Charting.SeriesXY;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.ChartArea.Charts;
using Ralrarex.Visuals.ChartArea.Charts.Data;
using Ralrarex.Visuals.ChartArea.Components;
using Ralrarex.Visuals.LanneRens.Configuration;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Caliburn.Micro;
using Ralrarex.Common.Resources;
using Ralrarex.Common.ViewModels.ItemBindableBase;
using Ralrarex.Visuals.Utils;
using ElvaRo.WPF.Charting;
using ElvaRo.WPF.Charting.Titles;
using ElvaRo.WPF.Charting.Views.ViewXY;

using ChartConfigurator = Ralrarex.Visuals.LanneRens.Configuration.ChartConfigurator;
namespace Ralrarex.Visuals.LanneRens;

/// <summary>
///     Chart type showing Histogram Chart visualization.
/// </summary>
public class HorizontalHistogramChartViewModel : ItemBindableBase, IDeviceDocComponent, IHaveLanneRen
{
    /// <summary>
    /// Headroom factor on the largest count so the bar value labels drawn past the bar end still
    /// fit; a maximum of 50 gives an axis end of 60.
    /// </summary>
    private const float ChartLabelMargin = 1.2f;

    private readonly IDeviceParameter _histogramParameter;

    private readonly IResourceManager _resourceManager;

    private readonly Func<IEnumerable<HistogramEntry>> _valueFunc;

    private BarSeries _barSeries;

    private Font _font;

    /// <summary>
    /// Latest entries from _valueFunc. A bar's location and its Y tick position are both the
    /// entry's index in this list. AddXAxis fills it first, so it is set before AddYAxis and
    /// SetBins read it.
    /// </summary>
    private List<HistogramEntry> _recentHistogramData;

    /// <param name="histogramParameter">Histogram type device parameter.</param>
    public HorizontalHistogramChartViewModel(IDeviceParameter histogramParameter, Func<IEnumerable<HistogramEntry>> valueFunc, IResourceManager resourceManager)
    {
        _histogramParameter = histogramParameter;
        _valueFunc = valueFunc;
        _resourceManager = resourceManager;
        // ChartToolbarVm is already assigned here, because auto-property initializers run before
        // the constructor body.
        BindMethods("AutoScaleX", ChartToolbarVm, nameof(ChartToolbarViewModel.AutoScaleXIsActive));

        Lc = ChartUtils.InitializeLanneRen();
        Lc.Height = 400;
        // Runs after Lc is created, since every setup step reads Lc.ViewXY.
        Initialize();
    }

    public IChartToolbarViewModel ChartToolbarVm { get; } = new ChartToolbarViewModel
    {
        IsVisible = false,
        AutoScaleXIsActive = true
    };

    public IChartTitleViewModel ChartTitleVm { get; } = new ChartTitleViewModel("Events");

    public LanneRen Lc { get; protected set; }

    public override void Dispose()
    {
        // Unsubscribing before disposing Lc stops a late value change from redrawing a disposed
        // chart.
        _histogramParameter.UnsubscribeValueChanged(HistogramParameter_ValueChanged);
        Lc.Dispose();
        base.Dispose();
    }

    public void AutoScaleX()
    {
        Execute.OnUIThread(() =>
        {
            Lc.BeginUpdate();
            // The largest count has a floor of 100. Counts 20 and 350 give 350 and a range of 0 to
            // 420. No entries, or all counts under 100, give 0 to 120; the int cast truncates the
            // product.
            var newMax = Math.Max(100, _recentHistogramData.Any() ? _recentHistogramData.Max(entry => entry.EventCount) : 0);
            Lc.ViewXY.XAxes[0].SetRange(0, (int)(newMax * ChartLabelMargin));
            Lc.EndUpdate();
        });
    }

    public void SetChartTitle(string title)
    {
        ChartTitleVm.Title = title;
        NotifyOfPropertyChange(nameof(IChartTitleViewModel.Title));
    }

    private void SetBins()
    {
        // Without a view there is nothing to draw, but the caller has already stored the new data.
        if (Lc.ViewXY == null)
        {
            return;
        }

        ChartUtils.ExecuteOnUiThread(() =>
        {
            Lc.BeginUpdate();
            // A fresh array replaces the full value set each time, so bars for removed entries
            // disappear.
            var barSeriesValues = new BarSeriesValue[_recentHistogramData.Count];
            for (var i = 0; i < _recentHistogramData.Count; i++)
            {
                var data = _recentHistogramData[i];

                barSeriesValues[i] = new BarSeriesValue
                {
                    Value = data.EventCount,
                    Location = i,
                    Text = data.EventCount.ToString()
                };
            }

            // Creates the series only on the first call, which comes from AddXAxis; later calls
            // reuse it.
            InitBarSeries();

            _barSeries.Values = barSeriesValues;

            Lc.EndUpdate();
        });
    }

    private void InitializeFont()
    {
        var uiFont = (UIFont)_resourceManager.GetResource("Font_ChartTickLabels");
        _font = uiFont?.CreateDrawingFont();
    }

    private void Initialize()
    {
        InitializeFont();

        ChartUtils.ExecuteOnUiThread(() =>
        {
            Lc.BeginUpdate();
            Lc.ChartRenderOptions.FontsQuality = FontsRenderingQuality.HighestQuality;
            Lc.ViewXY.BarViewOptions.Grouping = BarsGrouping.Stack;

            // AddXAxis loads the initial data and creates the bar series, so it must precede
            // AddYAxis, which reads _recentHistogramData.
            AddXAxis();
            AddYAxis();

            ApplyGeneralSettings();

            Lc.ViewXY.LegendBoxes[0].Visible = false;

            Lc.EndUpdate();
        });

        // Subscribing last means a value change cannot reach the handler before the first axis
        // setup has been started.
        _histogramParameter.SubscribeValueChanged(HistogramParameter_ValueChanged);
    }

    private void HistogramParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
    {
        // The data is re-read from the value function rather than taken from the event args; the Y
        // axis tick labels and range are rebuilt so every entry has a named bar in view.
        _recentHistogramData = _valueFunc.Invoke().ToList();
        if (Lc.ViewXY != null)
        {
            ChartUtils.ExecuteOnUiThread(() =>
            {
                Lc.BeginUpdate();
                // The tick list depends on the entry count and names, so it is rebuilt on every
                // change rather than once.
                AddYAxis();
                Lc.EndUpdate();
            });
        }

        SetBins();
    }

    private void AddYAxis()
    {
        var axis = Lc.ViewXY.YAxes[0];

        new ChartConfigurator(_resourceManager).ApplyCommonYAxisConfiguration(axis);

        var customTickList = new CustomAxisTickList();

        for (var i = 0; i < _recentHistogramData.Count; i++)
        {
            // Each tick is placed at the same index used as the bar location in SetBins, so labels
            // stay aligned with the bars.
            var line = new CustomAxisTick(axis, i, _recentHistogramData[i].EntryName, 5, true, System.Windows.Media.Colors.Black,
                CustomTickStyle.Default);
            customTickList.Add(line);
        }

        axis.CustomTicks = customTickList;
        axis.CustomTicksEnabled = true;
        axis.AutoDivSpacing = false;
        axis.AutoFormatLabels = false;
        // Set value type to integer to prevent showing of duplicate labels
        axis.ValueType = AxisValueType.Integer;
        // Half-unit padding centres each bar on its integer index. For example, 3 entries give
        // -0.5 to 2.5.
        axis.SetRange(-0.5, _recentHistogramData.Count - 0.5);
        axis.Title.Visible = false;
    }

    private void AddXAxis()
    {
        //get some initial data to push to chart as sample
        _recentHistogramData = _valueFunc.Invoke().ToList();
        var maxValue = _recentHistogramData.Any() ? _recentHistogramData.Max(entry => entry.EventCount) : 0;

        new ChartConfigurator(_resourceManager).ApplyCommonXAxisConfiguration(Lc.ViewXY.XAxes[0]);

        var xAxis = Lc.ViewXY.XAxes[0];
        // Unlike AutoScaleX, no floor of 100 applies here. A maximum of 40 gives 0 to 48, and no
        // entries give 0 to 0.
        xAxis.SetRange(0, maxValue * ChartLabelMargin);

        var scaleInt = 1;
        // A step of 1 combined with the "0" format keeps the count labels as whole numbers.
        xAxis.SteppingInterval = scaleInt;
        xAxis.LabelsNumberFormat = "0";

        // SetBins creates _barSeries through InitBarSeries, and the lines below need that series
        // to set its thickness and add it to the view.
        SetBins();

        _barSeries.BarThickness = 15;
        Lc.ViewXY.BarSeries.Add(_barSeries);
        Lc.ViewXY.BarViewOptions.Grouping = BarsGrouping.Layer;
        Lc.ViewXY.BarViewOptions.Orientation = BarsOrientation.Horizontal;
    }

    private void InitBarSeries()
    {
        // The guard keeps a single series instance, so the Add in AddXAxis happens once and
        // repeated SetBins calls only swap values.
        if (_barSeries is not null)
        {
            return;
        }

        _barSeries = new BarSeries(Lc.ViewXY, Lc.ViewXY.XAxes[0], Lc.ViewXY.YAxes[0]);

        // Some default settings.
        _barSeries.Fill.Color = (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString("#FF0062AE");
        _barSeries.Fill.GradientFill = GradientFill.Solid;
        _barSeries.LabelStyle.Angle = 0;
        _barSeries.LabelStyle.Color = System.Windows.Media.Colors.Black;
        _barSeries.LabelStyle.Font = new WpfFont(_font);
        _barSeries.LabelStyle.HorizAlign = BarsTitleHorizontalAlign.Right;
        // Labels sit outside and right-aligned, so each count appears beyond its bar's end;
        // ChartLabelMargin leaves room for this.
        _barSeries.LabelStyle.Outside = true;
    }

    private void ApplyGeneralSettings()
    {
        new ChartConfigurator(_resourceManager).ApplyCommonChartConfiguration(Lc);
    }
}
