/*
 * Builds one plain white line chart whose mouse and wheel zoom/pan actions are all set to none.
 * ChartSignal adds series to that chart for callers to feed values into. CreateChart runs once
 * from the constructor, and CreateSignal passes the stored chart to each new ChartSignal. Every
 * series shares the chart's first X and Y axes.
 */
using System.Linq;
using System.Windows.Controls;
using System.Windows.Media;
using ElvaRo.WPF.Charting;
using ElvaRo.WPF.Charting.Axes;
using ElvaRo.WPF.Charting.SeriesXY;
using Ralrarex.Visuals.ChartArea;
using Caliburn.Micro;

namespace Ralrarex.Visuals.UserControls.ViewModels;

public class DashboardChartViewModel : PropertyChangedBase
{
    private LanneRen _chart;

    public DashboardChartViewModel()
    {
        CreateChart();
    }

    public void Attach(Grid grid)
    {
    }

    public void Detach(Grid grid)
    {
    }

    private void CreateChart()
    {
        // The whole setup is passed to ChartUtils.ExecuteOnUiThread and is bracketed by
        // BeginUpdate and EndUpdate on the chart.
        ChartUtils.ExecuteOnUiThread(() =>
        {
            _chart = new LanneRen();
            _chart.BeginUpdate();
            _chart.Visibility = System.Windows.Visibility.Visible;
            _chart.ChartName = "Chart";
            _chart.Title.Visible = false;
            _chart.ColorTheme = ColorTheme.Light;
            _chart.ChartBackground.GradientFill = GradientFill.Solid;
            _chart.Background = Brushes.White;
            _chart.ViewXY.GraphBackground.GradientFill = GradientFill.Solid;
            _chart.ViewXY.GraphBackground.Color = Colors.White;
            _chart.ViewXY.LegendBoxes[0].Visible = false;
            _chart.ViewXY.Border.Color = Colors.LightGray;
            _chart.ChartRenderOptions.AntiAliasLevel = 1;
            // Primary, secondary and tertiary buttons, the wheel and right-to-left drag are all
            // set to no action, so users cannot zoom or pan this view.
            _chart.ViewXY.ZoomPanOptions.DevicePrimaryButtonAction = UserInteractiveDeviceButtonAction.None;
            _chart.ViewXY.ZoomPanOptions.AxisWheelAction = AxisWheelAction.None;
            _chart.ViewXY.ZoomPanOptions.DeviceSecondaryButtonAction = UserInteractiveDeviceButtonAction.None;
            _chart.ViewXY.ZoomPanOptions.DeviceTertiaryButtonAction = UserInteractiveDeviceButtonAction.None;
            _chart.ViewXY.ZoomPanOptions.RightToLeftZoomAction = RightToLeftZoomActionXY.DoNothing;
            _chart.ViewXY.AxisLayout.YAxisAutoPlacement = YAxisAutoPlacement.UsingMaximumSampleValues;
            _chart.EndUpdate();
        }
        );
    }

    /// <summary>
    /// Each call adds another series to the same chart. Nothing stops two signals from having the
    /// same name.
    /// </summary>
    public ChartSignal CreateSignal(string name)
    {
        return new ChartSignal(_chart, name);
    }
}

public class ChartSignal
{
    private readonly LanneRen _chart;
    private readonly SampleDataSeries _series;

    public ChartSignal(LanneRen chart, string name)
    {
        _chart = chart;
        // First() throws if the chart has no X or Y axis. Every signal shares these same first
        // axes.
        _series = new SampleDataSeries(_chart.ViewXY, _chart.ViewXY.XAxes.First(), _chart.ViewXY.YAxes.First());
        _series.SampleFormat = SampleFormat.SingleFloat;
        _series.LineStyle.Color = Colors.Blue;
        // Samples are stored as single floats, starting at timestamp 0, and every series is drawn
        // in blue.
        _series.FirstSampleTimeStamp = 0;
        _series.Title.Text = name;
        _chart.ViewXY.SampleDataSeries.Add(_series);
    }

    public bool Visible
    {
        get => _series.Visible;
        set => _series.Visible = value;
    }

    /// <summary>
    /// Appends one sample per call, wrapping the value in a one-element array.
    /// </summary>
    public void AddValue(float value)
    {
        _series.AddSamples(new[] { value }, true);
    }
}
