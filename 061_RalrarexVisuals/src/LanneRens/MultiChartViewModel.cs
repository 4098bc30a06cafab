/*
 * Shows live numeric signals on a scrolling time chart split into stacked segments, one per chart
 * definition, each with its own Y axis and one line series per signal. Data sources push samples
 * through DataAdded into a locked buffer. A 50 ms timer drains that buffer, converts acquisition
 * times into seconds since the measurement start and appends the points to the series on the UI
 * thread. Each tick also copies pause and rectangle-zoom state from the toolbar, and while paused
 * it shows a cursor with per-segment value annotations. Y ranges follow device parameters while
 * those are synced, and the visible data can be exported to CSV.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Timers;
using ElapsedEventArgs = System.Timers.ElapsedEventArgs;
using Timer = System.Timers.Timer;
using System.Windows.Media;
using Ralrarex.Common.Logging;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.Resources;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.Signals;
using Ralrarex.Common.Utils;
using Ralrarex.Common.ViewModels.ItemBindableBase;
using Ralrarex.Visuals.ChartArea.Charts.DataSources.OverTime;
using Ralrarex.Visuals.ChartArea.Components;
using Ralrarex.Visuals.ChartArea.Extensions;
using Ralrarex.Visuals.ChartArea.PersistentStorage;
using Ralrarex.Visuals.Dialogs;
using Ralrarex.Visuals.LanneRens.Configuration;
using Caliburn.Micro;
using DevExpress.Xpf.Editors.Helpers;
using ElvaRo.WPF.Charting;
using ElvaRo.WPF.Charting.Annotations;
using ElvaRo.WPF.Charting.Axes;
using ElvaRo.WPF.Charting.SeriesXY;
using ElvaRo.WPF.Charting.Views;
using ElvaRo.WPF.Charting.Views.ViewXY;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Common.Interfaces;
using Nito.AsyncEx;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.ChartArea.Charts;
using Ralrarex.Visuals.ChartArea.Charts.Data;

using ChartConfigurator = Ralrarex.Visuals.LanneRens.Configuration.ChartConfigurator;
namespace Ralrarex.Visuals.LanneRens;

/// <summary>
/// Owns the LanneRen exposed as Lc. Dispose tears down the chart together with the refresh timer,
/// the data sources and the parameter subscriptions made while building it.
/// </summary>
public class MultiChartViewModel : ItemBindableBase, IDeviceDocComponent, IHaveLanneRen
{
    private static readonly ILogger Logger = Common.Logging.Logger<MultiChartViewModel>.Create();
    /// <summary>
    /// Maps each data source created in AddYAxis to the Id of the signal it feeds. DataAdded uses
    /// it to route samples, and Dispose uses its keys to unhook and dispose the sources.
    /// </summary>
    private readonly Dictionary<IOverTimeDataSource, string> _dataSourceSignalIdSeriesDict = new ();
    /// <summary>
    /// Incoming samples per signal Id, filled on the data-source side and drained by the timer
    /// tick. Every access locks this dictionary itself.
    /// </summary>
    private readonly Dictionary<string, List<OverTimeGraphData>> _signalIdDataBufferDict = new ();
    /// <summary>
    /// Series per signal Id, used to append points without searching by Tag. A duplicate signal Id
    /// across definitions makes Dictionary.Add in AddYAxis throw.
    /// </summary>
    private readonly Dictionary<string, PointLineSeries> _signalIdLcSeriesDict = new ();
    private readonly Color _lorsavoMidGray;
    private readonly List<ChartDefinition> _chartDefinitions;
    private readonly CsvChartDataStorage _csvChartDataStorage;
    private readonly ILastUsedPathsService _lastUsedPathsService;
    private readonly INotificationService _notificationService;
    private readonly IResourceManager _resourceManager;
    private readonly IWindowManager _windowManager;
    private bool _autoScaleActive;
    /// <summary>
    /// Snapshot of the visible chart data taken when pausing, so that a CSV export during the pause
    /// matches the frozen view; cleared again on resume.
    /// </summary>
    private Dictionary<string, ChartLineData> _bufferedChartDataWhenPaused;
    private bool _disposed = false;
    /// <summary>
    /// Largest X value, in seconds, seen on any series. It anchors the visible window for
    /// XAxisRange and the export, and a value of 0 triggers a data break on the next tick.
    /// </summary>
    private double _latestSample;
    /// <summary>
    /// Batch moved out of the buffer on the current tick and added to the series on the UI thread.
    /// </summary>
    private Dictionary<string, List<OverTimeGraphData>> _dataSourceDataDict = new ();
    /// <summary>
    /// Origin of the X axis: a point's X is its acquisition time minus this, in seconds. It is set
    /// on the first tick and again by ResetView.
    /// </summary>
    private DateTime _measurementStartTime;
    /// <summary>Key, which is stored in lastUsedPaths json. Used for file export.</summary>
    private const string LastUsedChartDataExportPathKey = "General.ChartDataExport";
    /// <summary>
    /// Timer interval in milliseconds, so the chart is refreshed about 20 times per second.
    /// </summary>
    private const int RefreshInterval = 50;
    private const string DefaultXAxisString = "0:45";
    private bool _rectangleZoomIsActive;
    private bool _reverseCharts = true;
    private Timer? _seriesRefreshTimer;
    private bool _showReverseChartCheckBox;
    private string _xAxisRange = DefaultXAxisString;

    /// <summary>
    /// The toolbar's IsPaused and RectangleZoomIsActive are not pushed into this view model.
    /// UpdateLineSeries polls them on every tick and applies any change.
    /// </summary>
    public IChartToolbarViewModel ChartToolbarVm { get; } = new ChartToolbarViewModel
    {
        IsVisible = true,
        HasPauseOption = true,
        HasResetDataOption = true,
        HasSaveOption = true,
        HasAutoScaleOptionAxisY = false,
        HasRectangleZoomOption = true
    };

    public IChartTitleViewModel ChartTitleVm { get; } = new ChartTitleViewModel("Sensor data");

    public MultiChartViewModel(
        List<ChartDefinition> chartDefinitions,
        int chartHeight,
        string chartTitle,
        IResourceManager resourceManager,
        IWindowManager windowManager,
        INotificationService notificationService,
        ILastUsedPathsService lastUsedPathsService)
    {
        _chartDefinitions = chartDefinitions;
        _resourceManager = resourceManager;
        _windowManager = windowManager;
        _notificationService = notificationService;
        _lastUsedPathsService = lastUsedPathsService;

        // The reverse checkbox is offered only if at least one definition allows reversing.
        ShowReverseChartCheckBox = _chartDefinitions.Any(x => x.CanBeReversed);
        _csvChartDataStorage = new CsvChartDataStorage(_notificationService);
        ChartTitleVm.Title = chartTitle;

        // Binds ResetView and SaveDataInCsv to the toolbar's OnResetDataPressed and OnSavePressed
        // members.
        BindMethods($"{nameof(ResetView)}", ChartToolbarVm, nameof(ChartToolbarVm.OnResetDataPressed));
        BindMethods($"{nameof(SaveDataInCsv)}", ChartToolbarVm, nameof(ChartToolbarVm.OnSavePressed));

        _lorsavoMidGray = resourceManager.GetResource<Color>("Color_LorsavoMidGray");
        Lc = ChartUtils.InitializeLanneRen();
        // Building axes, series and cursor touches UI objects, so Initialize runs inside this
        // UI-thread call; the height is set before the axes are laid out.
        ChartUtils.ExecuteOnUiThread(() =>
        {
            Lc.Height = chartHeight;
            Initialize();
        });
    }

    public bool AutoScaleActive
    {
        get => _autoScaleActive;
        set => Set(ref _autoScaleActive, value);
    }

    public string XAxisRange
    {
        get => _xAxisRange;
        // Normalizes the typed text and applies it as a window ending at the latest sample. For
        // example, "30" becomes "00:30", which is 30 s; with _latestSample at 120 the X axis shows
        // 90 to 120. An input worth 0 s falls back to the default of 45 s.
        set
        {
            var xAxisRange = value;
            if (!xAxisRange.Contains(':'))
            {
                // Only seconds were entered, so add minutes, otherwise GetXAxisRangeValue will not convert
                xAxisRange = $"00:{xAxisRange}";
            }

            double range = GetXAxisRangeValue(xAxisRange);
            // Convert value back to timespan string format to have proper formatting.
            xAxisRange = TimeFormatter.SecondsToString(range);

            // if 0 reset to default 45 seconds
            if (range == 0)
            {
                Set(ref _xAxisRange, DefaultXAxisString);
                range = GetXAxisRangeValue(_xAxisRange);
            }
            else
            {
                Set(ref _xAxisRange, xAxisRange);
            }

            // Runs on the UI thread because the setter may be called from binding code while the
            // chart is being drawn.
            ChartUtils.ExecuteOnUiThread(() =>
            {
                Lc.BeginUpdate();
                Lc.ViewXY.XAxes[0].SetRange(_latestSample - range, _latestSample);
                Lc.EndUpdate();
            });
        }
    }

    public bool ReverseCharts
    {
        get => _reverseCharts;
        // Applies the new flag only to the axes whose definitions allow reversing. Each axis is
        // found by its Tag, which AddYAxis sets to the definition title.
        set
        {
            Set(ref _reverseCharts, value);

            foreach (var chartDefinition in _chartDefinitions)
            {
                var reversedAxisY = Lc.ViewXY.YAxes.FirstOrDefault(x => x.Tag.Equals(chartDefinition.Title));

                if (reversedAxisY is null)
                {
                    return;
                }

                if (chartDefinition.CanBeReversed)
                {
                    reversedAxisY.Reversed = _reverseCharts;
                }
            }
        }
    }

    public bool ShowReverseChartCheckBox
    {
        get => _showReverseChartCheckBox;
        set => Set(ref _showReverseChartCheckBox, value);
    }

    public LanneRen Lc { get; private set; }

    public bool RectangleZoomIsActive
    {
        get => _rectangleZoomIsActive;
        set
        {
            // Set returns false when the value is unchanged. Stopping there keeps zoom from being
            // activated twice, which would attach ViewXY_BeforeZooming twice.
            if (!Set(ref _rectangleZoomIsActive, value))
            {
                return;
            }

            if (_rectangleZoomIsActive)
            {
                ActivateRectangleZoom();
            }
            else
            {
                DeactivateRectangleZoom();
            }
        }
    }

    public bool IsPaused { get; set; }

    /// <summary>
    /// Sets _disposed first so that a UI update already queued by the timer returns without
    /// touching the chart that is disposed below.
    /// </summary>
    public override void Dispose()
    {
        _disposed = true;
        Lc.ChartMessage -= LogChartMessages;

        // Dispose timer
        _seriesRefreshTimer.Enabled = false;
        _seriesRefreshTimer.Elapsed -= OnRefreshTimeEvent;
        _seriesRefreshTimer.Dispose();

        // Removes the range handlers that SetYAxisRange attached to device-synced parameters.
        foreach (var chartDefinition in _chartDefinitions)
        {
            if (chartDefinition.MaxRangeParameter is not null)
            {
                chartDefinition.MaxRangeParameter.ValueChanged -= MaxRangeParameter_ValueChanged;
            }

            if (chartDefinition.MinRangeParameter is not null)
            {
                chartDefinition.MinRangeParameter.ValueChanged -= MinRangeParameter_ValueChanged;
            }
        }

        // Only numeric sources had DataAdded attached in AddYAxis. Every source is disposed if it
        // implements IDisposable.
        foreach (var dataSource in _dataSourceSignalIdSeriesDict.Keys)
        {
            if (dataSource is NumericSignalOverTimeDataSource numericDataSource)
            {
                numericDataSource.DataAdded -= DataSource_DataAdded;
            }

            (dataSource as IDisposable)?.Dispose();
        }

        Lc.Dispose();
        base.Dispose();
    }

    /// <summary>
    /// Series are tagged with their signal Id in CreatePointLineSeries. An unknown Id reports
    /// false.
    /// </summary>
    public bool GetVisibility(string signalId)
    {
        var series = Lc.ViewXY.PointLineSeries.FirstOrDefault(p => p.Tag.Equals(signalId));
        return series is not null && series.Visible;
    }

    public void SetVisibility(string signalId, bool visible)
    {
        var series = Lc.ViewXY.PointLineSeries.FirstOrDefault(p => p.Tag.Equals(signalId));
        if (series is not null)
        {
            series.Visible = visible;
        }
    }

    /// <summary>
    /// Returns the series line colour as a brush, or white when no series carries that signal Id.
    /// </summary>
    public System.Windows.Media.Brush ResolveColor(string signalId)
    {
        var series = Lc.ViewXY.PointLineSeries.FirstOrDefault(p => p.Tag.Equals(signalId));
        if (series is null)
        {
            return System.Windows.Media.Brushes.White;
        }

        return series.LineStyle.Color.ToSolidColorBrush();
    }

    /// <summary>
    /// Restarts the measurement. Moving the start time to now makes the next points begin near X =
    /// 0. Deleting every point before double.MaxValue empties all series, and _latestSample = 0
    /// makes the next tick insert a data break.
    /// </summary>
    public void ResetView()
    {
        ChartUtils.ExecuteOnUiThread(() =>
        {
            Lc.BeginUpdate();
            _measurementStartTime = DateTime.Now;
            _latestSample = 0;
            foreach (var series in Lc.ViewXY.PointLineSeries)
            {
                series.DeletePointsBeforeX(double.MaxValue);
                series.AllowUserInteraction = false;
            }

            Lc.ViewXY.XAxes[0].SetRange(0, GetXAxisRangeValue(_xAxisRange));
            Lc.ViewXY.XAxes[0].ScrollPosition = 0;

            Lc.FullRepaint();
            Lc.EndUpdate();
        });
    }

    /// <summary>
    /// While paused, the snapshot from HandleChartPaused is exported. Otherwise the points
    /// currently inside the visible window are read from the chart. Nothing is written if there is
    /// no data or no path is chosen.
    /// </summary>
    public async Task SaveDataInCsv()
    {
        Dictionary<string, ChartLineData> lineData = null;
        lineData = IsPaused ? _bufferedChartDataWhenPaused! : GetDataFromChart();

        if (lineData.IsNullOrEmpty())
        {
            Logger.Debug($"Could not save data. Did not get any data from chart. Chart is currently paused: {IsPaused}");
            return;
        }

        string? path = OpenFileDialogAndGetPath();
        if (string.IsNullOrEmpty(path))
        {
            Logger.Debug($"Could not save data. No file path defined!");
            return;
        }

        await _csvChartDataStorage.SaveMultiChart(lineData!, path);
    }

    /// <summary>
    /// Turns auto-scaling off and restores each Y axis to its configured or device-synced range;
    /// axes are matched by their Tag, the definition title.
    /// </summary>
    public void ResetYAxis()
    {
        ChartUtils.ExecuteOnUiThread(() =>
        {
            Lc.BeginUpdate();
            AutoScaleActive = false;
            foreach (var chartDefinition in _chartDefinitions)
            {
                var axisY = Lc.ViewXY.YAxes.FirstOrDefault(x => x.Tag.Equals(chartDefinition.Title));
                SetYAxisRange(chartDefinition, axisY);
            }

            Lc.EndUpdate();
        });
    }

    /// <summary>
    /// Makes the primary mouse button draw a zoom rectangle on all axes. BeforeZooming is used to
    /// move the cursor to the centre of each zoomed area.
    /// </summary>
    protected virtual void ActivateRectangleZoom()
    {
        ChartUtils.ExecuteOnUiThread(() =>
        {
            Lc.BeginUpdate();
            Lc.ViewXY.ZoomPanOptions.DevicePrimaryButtonAction = UserInteractiveDeviceButtonAction.ZoomToRectangle;
            Lc.ViewXY.BeforeZooming += ViewXY_BeforeZooming;
            Lc.ViewXY.XAxes[0].ZoomingEnabled = true;
            foreach (var axisY in Lc.ViewXY.YAxes)
            {
                axisY.ZoomingEnabled = true;
            }

            Lc.EndUpdate();
        });
    }

    /// <summary>
    /// Reverses ActivateRectangleZoom, clears the zoom history and resets the toolbar's auto-scale
    /// flags. It then restores the Y ranges and the X window. ResetYAxis and ResetView open their
    /// own update blocks, which nest inside this one.
    /// </summary>
    protected virtual void DeactivateRectangleZoom()
    {
        ChartUtils.ExecuteOnUiThread(() =>
        {
            Lc.BeginUpdate();
            ChartToolbarVm.AutoScaleXIsActive = false;
            ChartToolbarVm.AutoScaleYIsActive = false;

            Lc.ViewXY.ZoomPanOptions.DevicePrimaryButtonAction = UserInteractiveDeviceButtonAction.None;
            Lc.ViewXY.ClearZoomStack();
            Lc.ViewXY.BeforeZooming -= ViewXY_BeforeZooming;
            Lc.ViewXY.XAxes[0].ZoomingEnabled = false;
            foreach (var axisY in Lc.ViewXY.YAxes)
            {
                axisY.ZoomingEnabled = false;
            }

            ResetYAxis();
            // ResetView also deletes every plotted point and restarts the time origin.
            ResetView();

            Lc.EndUpdate();
        });
    }

    /// <summary>
    /// Collects, per signal Id, the points that lie strictly inside the current window. For
    /// example, with _latestSample = 100 and a 45 s range, points with 55 &lt; X &lt; 100 are kept.
    /// It runs on the UI thread because it reads the series.
    /// </summary>
    private Dictionary<string, ChartLineData> GetDataFromChart()
    {
        Dictionary<string, ChartLineData> data = null;
        ChartUtils.ExecuteOnUiThread(() =>
        {
            Lc.BeginUpdate();
            var maxTimeValue = _latestSample;
            var minTimeValue = maxTimeValue - GetXAxisRangeValue(_xAxisRange);
            data = Lc.ViewXY.PointLineSeries.ToDictionary(
                series => $"{series.Tag}",
                series => new ChartLineData(series.GetDataPoints().Where(point => point.X < maxTimeValue && point.X > minTimeValue)));
            Lc.EndUpdate();
        });

        return data;
    }

    /// <summary>
    /// Opens the file dialog at the last used path (default if not used yet).
    /// </summary>
    private string? OpenFileDialogAndGetPath()
    {
        try
        {
            // Starts at the path stored under LastUsedChartDataExportPathKey and stores the chosen
            // file back there, so the next export opens at the same place.
            var fileSystemDialogService = new FileSystemDialog(_lastUsedPathsService.GetPath(LastUsedChartDataExportPathKey));
            var selected = fileSystemDialogService.OpenSelectOrCreateFile("*.csv", "CSV File|*.csv", "DataExport.csv");
            if (!selected)
            {
                return null;
            }

            _lastUsedPathsService.SetPath(LastUsedChartDataExportPathKey, fileSystemDialogService.Result);
            return fileSystemDialogService.Result;
        }
        catch (Exception)
        {
            // Shows the error dialog synchronously, then falls through to return null so the
            // caller skips saving.
            AsyncContext.Run(() =>
            {
                return _windowManager.ShowDialogAsync(
                    new DialogViewModel(
                        "Attention",
                        "Issue occurred while opening file dialog.",
                        DialogSize.Small,
                        DefaultButtons.Ok));
            });
        }

        return null;
    }

    /// <summary>
    /// Builds the layout in a fixed order. The X axis comes first because series, cursor and
    /// annotations refer to XAxes[0]. Y axis i is placed in segment i, so YAxes, segments and
    /// annotations share the definition index. The refresh timer starts only after the chart
    /// exists.
    /// </summary>
    private void Initialize()
    {
        ChartUtils.ExecuteOnUiThread(() =>
        {
            Lc.BeginUpdate();
            Lc.Options.ChartMessageMinimumLevel = MessageSeverity.Error;
            Lc.ChartRenderOptions.FontsQuality = FontsRenderingQuality.High;

            // Clear any Designer added Axis.
            Lc.ViewXY.YAxes.Clear();
            Lc.ViewXY.XAxes.Clear();
            Lc.ViewXY.AxisLayout.Segments.Clear();
            Lc.ViewXY.LegendBoxes.Clear();

            // Chart messages at level Error and above, as set above, are forwarded to the debug
            // log.
            Lc.ChartMessage += LogChartMessages;
            AddXAxis();

            for (int i = 0; i < _chartDefinitions.Count; i++)
            {
                AddYAxis(_chartDefinitions[i], i);

                // Add a y-axis layout section for each y-axis.
                YAxisSegment yAxisSegment = new YAxisSegment(Lc.ViewXY.AxisLayout)
                {
                    Height = 120,
                };
                Lc.ViewXY.AxisLayout.Segments.Add(yAxisSegment);
            }

            AddCursor();
            ApplyGeneralSettings();
            Lc.EndUpdate();
        });

        // System.Timers.Timer raises Elapsed on a thread-pool thread, which is why the chart work
        // in UpdateLineSeries is passed to the UI thread.
        _seriesRefreshTimer = new Timer();
        _seriesRefreshTimer.Elapsed += OnRefreshTimeEvent;
        _seriesRefreshTimer.Interval = RefreshInterval;
        _seriesRefreshTimer.Enabled = true;
    }

    /// <summary>
    /// Detaches itself while UpdateLineSeries runs, so ticks that fall due in that time call
    /// nothing and updates do not overlap. The finally block reattaches it even when the update
    /// throws.
    /// </summary>
    private void OnRefreshTimeEvent(object? sender, ElapsedEventArgs e)
    {
        try
        {
            _seriesRefreshTimer.Elapsed -= OnRefreshTimeEvent;
            UpdateLineSeries();
        }
        catch (Exception ex)
        {
            Logger.Debug(ex, "Error in series update.");
        }
        finally
        {
            _seriesRefreshTimer.Elapsed += OnRefreshTimeEvent;
        }
    }

    /// <summary>
    /// Adds one hidden cursor that snaps to points and one hidden annotation per definition. The
    /// annotation is bound to the Y axis with the same index. HandlePausedData fills and shows them
    /// while paused.
    /// </summary>
    private void AddCursor()
    {
        var color = _resourceManager.GetResource<Color>("Color_White_80");

        // Add line cursor.
        LineSeriesCursor lineSeriesCursor = new LineSeriesCursor(Lc.ViewXY, Lc.ViewXY.XAxes[0])
        {
            ValueAtXAxis = 1d,
            LineStyle =
            {
                Width = 2d,
                Color = _lorsavoMidGray
            },
            SnapToPoints = true,
            Style = CursorStyle.PointTracking,
            TrackPoint =
            {
                Color1 = _lorsavoMidGray,
                Color2 = _lorsavoMidGray,
                Shape = Shape.TriangleRight
            },
            Visible = false
        };
        Lc.ViewXY.LineSeriesCursors.Add(lineSeriesCursor);

        // Add annotation boxes for showing tooltips when cursor activated
        for (var i = 0; i < _chartDefinitions.Count; i++)
        {
            var annotationBox = new AnnotationXY(Lc.ViewXY, Lc.ViewXY.XAxes[0], Lc.ViewXY.YAxes[i])
            {
                LocationCoordinateSystem = CoordinateSystem.RelativeCoordinatesToTarget,
                Sizing = AnnotationXYSizing.Automatic,
                Fill = { Style = RectFillStyle.ColorOnly, Color = color, GradientColor = color },
                AutoSizePadding = 10,
                Style = AnnotationStyle.Rectangle,
                Highlight = Highlight.None,
                TextStyle = { Color = Colors.Black },
                Shadow = { Visible = false },
                AllowUserInteraction = false,
                ClipInsideGraph = false,
                Behind = false,
                RenderBehindAxes = false,
                BorderVisible = false,
                Visible = false
            };
            Lc.ViewXY.Annotations.Add(annotationBox);
        }
    }

    /// <summary>
    /// Creates the Y axis for one definition in the given segment, tagged with the definition title
    /// so that the range handlers and ResetYAxis can find it. For every signal it also creates a
    /// data source, hooks DataAdded and adds a series.
    /// </summary>
    private void AddYAxis(ChartDefinition chartDefinition, int segmentIndex)
    {
        AxisY axisY = new AxisY(Lc.ViewXY);
        var configurator = new ChartConfigurator(_resourceManager);
        configurator.ApplyCommonYAxisConfiguration(axisY);
        if (chartDefinition.CanBeReversed)
        {
            axisY.Reversed = ReverseCharts;
        }

        // Set this axis to use the special segment that has been configured.
        axisY.SegmentIndex = segmentIndex;
        axisY.Title.Text = chartDefinition.Title;
        SetYAxisRange(chartDefinition, axisY);
        axisY.Tag = chartDefinition.Title;
        Lc.ViewXY.YAxes.Add(axisY);

        foreach (var signalDescription in chartDefinition.SignalList)
        {
            var dataSource = new NumericSignalOverTimeDataSource(signalDescription.Item1, 1);
            dataSource.DataAdded += DataSource_DataAdded;

            var series = CreatePointLineSeries(segmentIndex, axisY, signalDescription);
            Lc.ViewXY.PointLineSeries.Add(series);

            _dataSourceSignalIdSeriesDict.Add(dataSource, signalDescription.Item1.Id);
            _signalIdLcSeriesDict.Add(signalDescription.Item1.Id, series);
        }
    }

    /// <summary>
    /// Item1 of the tuple is the signal and Item2 its line colour. The series is tagged with the
    /// signal Id and uses the segment index as its legend box.
    /// </summary>
    private PointLineSeries CreatePointLineSeries(int segmentIndex, AxisY axisY, (INumericSignal, Color) signalDescription)
    {
        PointLineSeries pointLineSeries = new PointLineSeries(Lc.ViewXY, Lc.ViewXY.XAxes[0], axisY)
        {
            Title =
            {
                Text = signalDescription.Item1.Title,
                Visible = false
            },
            PointsVisible = false,
            LineStyle =
            {
                Color = signalDescription.Item2,
                Width = 2.5d,
                AntiAliasing = LineAntialias.Lines,
            },
            AllowUserInteraction = false,
            LegendBoxIndex = segmentIndex,
            Tag = signalDescription.Item1.Id,
            ScrollingStabilizing = false,
            LimitYToStackSegment = true,
            Highlight = Highlight.None,
            DataBreaking =
            {
                Enabled = true,
                Value = double.NaN,
            }
        };
        return pointLineSeries;
    }

    /// <summary>
    /// Uses a parameter's scaled value when the parameter is synced with the device; otherwise it
    /// uses the definition's static MinRange or MaxRange. Removing the handler before adding it
    /// keeps repeated calls, for example from ResetYAxis, from subscribing twice.
    /// </summary>
    private void SetYAxisRange(ChartDefinition chartDefinition, AxisY axisY)
    {
        // Max Y
        if (chartDefinition.MaxRangeParameter is not null)
        {
            if (chartDefinition.MaxRangeParameter.VariableState == VariableState.SyncWithDevice)
            {
                axisY.Maximum = chartDefinition.MaxRangeParameter.ScaledValue;
                chartDefinition.MaxRangeParameter.ValueChanged -= MaxRangeParameter_ValueChanged;
                chartDefinition.MaxRangeParameter.ValueChanged += MaxRangeParameter_ValueChanged;
            }
            else
            {
                axisY.Maximum = chartDefinition.MaxRange;
            }
        }
        else
        {
            axisY.Maximum = chartDefinition.MaxRange;
        }

        // Min Y
        if (chartDefinition.MinRangeParameter is not null)
        {
            if (chartDefinition.MinRangeParameter.VariableState != VariableState.SyncWithDevice)
            {
                axisY.Minimum = chartDefinition.MinRange;
            }
            else
            {
                // The device minimum is rounded down, so a scaled value of 2.7 gives an axis
                // minimum of 2.
                axisY.Minimum = Math.Floor(chartDefinition.MinRangeParameter.ScaledValue);
                chartDefinition.MinRangeParameter.ValueChanged -= MinRangeParameter_ValueChanged;
                chartDefinition.MinRangeParameter.ValueChanged += MinRangeParameter_ValueChanged;
            }
        }
        else
        {
            axisY.Minimum = chartDefinition.MinRange;
        }
    }

    /// <summary>
    /// Finds the definition whose MinRangeParameter is the sender by reference and moves the lower
    /// bound of the matching axis. Senders that are not ILongParameter are ignored.
    /// </summary>
    private void MinRangeParameter_ValueChanged(object? sender, ValueChangedEventArgs<object> e)
    {
        if (sender is not ILongParameter longParameter)
        {
            return;
        }

        foreach (var chartDefinition in _chartDefinitions)
        {
            if ((object)chartDefinition.MinRangeParameter == sender)
            {
                var axis = Lc.ViewXY.YAxes.FirstOrDefault(x => x.Tag.Equals(chartDefinition.Title));
                if (axis is not null)
                {
                    axis.Minimum = longParameter.ScaledValue;
                }
            }
        }
    }

    /// <summary>
    /// Matches definitions through the parameter Id against the sender's VariableId, and accepts
    /// only the concrete LongParameter type.
    /// </summary>
    private void MaxRangeParameter_ValueChanged(object? sender, ValueChangedEventArgs<object> e)
    {
        if (sender is not LongParameter longParameter)
        {
            return;
        }

        foreach (var chartDefinition in _chartDefinitions)
        {
            var maxRangeParameter = chartDefinition.MaxRangeParameter;
            if (maxRangeParameter is null)
            {
                continue;
            }

            if (!maxRangeParameter.Id.Equals(longParameter.VariableId))
            {
                continue;
            }

            // chart could have multiple axes defined per title, so update all of them
            // e.g. current chart has 4 Y axes, where 3 of them are for Current level.
            foreach (var axis in Lc.ViewXY.YAxes.Where(x => x.Tag.Equals(chartDefinition.Title)).ToList())
            {
                axis.Maximum = longParameter.ScaledValue;
            }
        }
    }

    /// <summary>
    /// Routes samples to their signal's buffer under the same lock that UpdateLineSeries takes.
    /// Samples from a source not in the map are dropped. The incoming sequence is copied with
    /// ToList.
    /// </summary>
    private void DataSource_DataAdded(IOverTimeDataSource dataSource, IEnumerable<OverTimeGraphData> newData)
    {
        lock (_signalIdDataBufferDict)
        {
            if (!_dataSourceSignalIdSeriesDict.TryGetValue(dataSource, out var signalId))
            {
                return;
            }

            if (_signalIdDataBufferDict.TryGetValue(signalId, out _))
            {
                _signalIdDataBufferDict[signalId].AddRange(newData.ToList());
            }
            else
            {
                _signalIdDataBufferDict[signalId] = newData.ToList();
            }
        }
    }

    /// <summary>
    /// Handles chart data when chart is paused
    /// </summary>
    private void HandleChartPaused()
    {
        // Freezes the visible data for export, and unless zooming is active places the cursor in
        // the middle of the visible X range. While zooming, ViewXY_BeforeZooming places the cursor
        // instead. Turning off scrolling keeps the view still while points keep arriving.
        _bufferedChartDataWhenPaused = GetDataFromChart();

        if (!RectangleZoomIsActive)
        {
            Lc.ViewXY.LineSeriesCursors[0].ValueAtXAxis =
                (Lc.ViewXY.XAxes[0].Minimum + Lc.ViewXY.XAxes[0].Maximum) / 2;

            Lc.ViewXY.LineSeriesCursors[0].Visible = true;
        }

        Lc.ViewXY.XAxes[0].ScrollMode = XAxisScrollMode.None;
    }

    /// <summary>
    /// Handles chart data when chart is continued after pause.
    /// </summary>
    private void HandleChartStarted()
    {
        if (_bufferedChartDataWhenPaused is not null)
        {
            _bufferedChartDataWhenPaused = null;
        }

        // Leaving pause also ends rectangle zoom in both the toolbar and this view model; the
        // setter restores axes and view through DeactivateRectangleZoom.
        ChartToolbarVm.RectangleZoomIsActive = false;
        RectangleZoomIsActive = false;

        RemoveCursorAndAnnotations();

        Lc.ViewXY.XAxes[0].ScrollMode = XAxisScrollMode.Scrolling;
    }

    private void UpdateLineSeries()
    {
        // Swaps the buffer out under the lock. The new dictionary holds the same list objects, and
        // clearing the buffer only removes its entries, so the copied lists stay intact for this
        // tick.
        lock (_signalIdDataBufferDict)
        {
            // Move data to chart dictionary
            _dataSourceDataDict.Clear();
            _dataSourceDataDict = new (_signalIdDataBufferDict);
            _signalIdDataBufferDict.Clear();
        }

        if (_measurementStartTime == default)
        {
            _measurementStartTime = DateTime.Now;
        }

        ChartUtils.ExecuteOnUiThread(() =>
        {
            try
            {
                var now = DateTime.Now;

                // The timer may queue this work just before Dispose, so a disposed chart is left
                // untouched.
                if (_disposed)
                {
                    return;
                }

                Lc.BeginUpdate();
                #region handle pause and rectangle zoom together

                // Zoom state is applied before pause state. If zoom is turned off while paused,
                // the toolbar is unpaused, and the pause check below then calls HandleChartStarted
                // on the same tick.
                if (RectangleZoomIsActive != ChartToolbarVm.RectangleZoomIsActive)
                {
                    RectangleZoomIsActive = ChartToolbarVm.RectangleZoomIsActive;
                    if (IsPaused)
                    {
                        if (!RectangleZoomIsActive)
                        {
                            ChartToolbarVm.IsPaused = false;
                        }
                    }
                }

                if (IsPaused != ChartToolbarVm.IsPaused)
                {
                    IsPaused = ChartToolbarVm.IsPaused;
                    if (IsPaused)
                    {
                        HandleChartPaused();
                    }
                    else
                    {
                        HandleChartStarted();
                    }
                }
                #endregion

                if (ChartToolbarVm.IsPaused)
                {
                    HandlePausedData();
                }
                else
                {
                    // While running, the scroll position follows wall-clock seconds since the
                    // start, so the view keeps moving even when no data arrives.
                    Lc.ViewXY.XAxes[0].ScrollPosition = (now - _measurementStartTime).TotalSeconds;
                }

                #region handle data points

                // Data break must be added before applying new incoming data
                if (_latestSample == 0)
                {
                    AddDataBreak();
                }

                if (_dataSourceDataDict.IsNullOrEmpty())
                {
                    Lc.EndUpdate();
                    return;
                }

                foreach (var data in _dataSourceDataDict)
                {
                    var points = new SeriesPoint[data.Value.Count];
                    for (var i = 0; i < data.Value.Count; i++)
                    {
                        // For example, a sample acquired 2.5 s after _measurementStartTime is
                        // placed at X = 2.5.
                        points[i] = new SeriesPoint((data.Value[i].AcquisitionTime - _measurementStartTime).TotalSeconds,
                            data.Value[i].Value);
                    }

                    _signalIdLcSeriesDict[data.Key].AddPoints(points, false);
                    // While paused, points are still appended but no repaint is requested, so the
                    // frozen view does not move.
                    if (!IsPaused)
                    {
                        _signalIdLcSeriesDict[data.Key].InvalidateData();
                    }

                    // Get latest sample position to use on ResetView.
                    _signalIdLcSeriesDict[data.Key].GetXMinMax(out _, out double temp);
                    if (temp > _latestSample)
                    {
                        _latestSample = temp;
                    }
                }

                #endregion

                if (AutoScaleActive && !ChartToolbarVm.IsPaused)
                {
                    ApplyYAxisAutoScaling();
                }

                Lc.EndUpdate();
            }
            catch (Exception e)
            {
                Logger.Debug(e, "Error while updating chart data");
                Lc.EndUpdate();
            }
        });
    }

    private void RemoveCursorAndAnnotations()
    {
        Lc.ViewXY.LineSeriesCursors[0].Visible = false;
        for (var i = 0; i < _chartDefinitions.Count; i++)
        {
            Lc.ViewXY.Annotations[i].Visible = false;
        }
    }

    /// <summary>
    /// Fits every Y axis to its data with the library's Fit, called with 10 as its argument.
    /// </summary>
    private void ApplyYAxisAutoScaling()
    {
        foreach (var axisY in Lc.ViewXY.YAxes)
        {
            axisY.Fit(10, out _);
        }
    }

    /// <summary>
    /// For each segment i, reads the value at the cursor's X from every visible series on Y axis i
    /// and writes it into annotation i. The annotation is placed three quarters of the way from the
    /// X centre to the right edge: on a 0 to 40 window, middleX is 20 and the box sits at 20 + 20 *
    /// 0.75 = 35, vertically centred on the axis range.
    /// </summary>
    private void HandlePausedData()
    {
        for (int i = 0; i < _chartDefinitions.Count; i++)
        {
            var dataPointsByTitle = _signalIdLcSeriesDict
                .Where(d => d.Value.Visible && d.Value.AssignYAxisIndex == i)
                .ToDictionary(
                    signalLine => signalLine.Key,
                    signalLine => SolveValueAccurate(signalLine.Value, Lc.ViewXY.LineSeriesCursors[0].ValueAtXAxis));

            Lc.ViewXY.Annotations[i].Text = CreateAnnotationString(dataPointsByTitle, _chartDefinitions[i]);
            Lc.ViewXY.Annotations[i].Visible = true;
            Lc.ViewXY.YAxes[i].GetSeriesMinMax(out var minY, out var maxY);
            var middleY = (Lc.ViewXY.YAxes[i].Minimum + Lc.ViewXY.YAxes[i].Maximum) / 2;
            var middleX = (Lc.ViewXY.XAxes[0].Minimum + Lc.ViewXY.XAxes[0].Maximum) / 2;
            var annotationPositionX = middleX + (Lc.ViewXY.XAxes[0].Maximum - middleX) * 0.75;

            Lc.ViewXY.Annotations[i]
                .LocationAxisValues
                .SetValues(annotationPositionX, middleY);
        }
    }

    /// <summary>
    /// Writes one line per signal: the title padded to 8 characters, a tab, the value in scientific
    /// notation and the unit description, looking each signal up by Id in the definition.
    /// </summary>
    private static string CreateAnnotationString(Dictionary<string, double?> dataPoints, ChartDefinition chartDefinition)
    {
        var sb = new StringBuilder();
        foreach (var dataPoint in dataPoints)
        {
            var signal = chartDefinition.SignalList.FirstOrDefault(s => s.Item1.Id == dataPoint.Key);
            sb.AppendLine($"{signal.Item1.Title,-8}\t{dataPoint.Value.ToNumberString(NumberFormat.Scientific), 5} {signal.Item1.Unit.GetDescription()}");
        }

        return sb.ToString();
    }

    /// <summary>
    /// Appends an artificial NaN point at each series' current maximum X, which the NaN data break
    /// in CreatePointLineSeries turns into a gap.
    /// </summary>
    private void AddDataBreak()
    {
        foreach (var series in Lc.ViewXY.PointLineSeries)
        {
            series.GetXMinMax(out _, out double xMax);
            series.AddPoint(xMax, double.NaN, PointType.ArtificialPoint);
        }
    }

    /// <summary>
    /// The X axis shows time labelled mm:ss and starts on the window 0 to XAxisRange, for example 0
    /// to 45 s with the default.
    /// </summary>
    private void AddXAxis()
    {
        // Create X Axis.
        Lc.ViewXY.XAxes.Add(new AxisX(Lc.ViewXY));
        var configurator = new ChartConfigurator(_resourceManager);
        configurator.ApplyCommonXAxisConfiguration(Lc.ViewXY.XAxes[0]);
        Lc.ViewXY.XAxes[0].ScrollMode = XAxisScrollMode.Scrolling;
        Lc.ViewXY.XAxes[0].SetRange(0, GetXAxisRangeValue(_xAxisRange));
        Lc.ViewXY.XAxes[0].ValueType = AxisValueType.Time;
        Lc.ViewXY.XAxes[0].LabelsTimeFormat = "mm:ss";
        Lc.ViewXY.XAxes[0].Reversed = false;
    }

    private void ApplyGeneralSettings()
    {
        var configurator = new ChartConfigurator(_resourceManager);
        configurator.ApplyCommonChartConfiguration(Lc);
    }

    /// <summary>
    /// On each rectangle zoom, moves the cursor to the middle of the new X range and shows it, so
    /// the annotations read values from the zoomed area.
    /// </summary>
    private void ViewXY_BeforeZooming(object sender, BeforeZoomingXYEventArgs e)
    {
        if (!e.XRanges.Any())
        {
            return;
        }

        // Get max and min value ranges from the zoomed area.
        RangeChangeInfo xAxisRanges = e.XRanges.First();

        Lc.ViewXY.LineSeriesCursors[0].ValueAtXAxis = (xAxisRanges.NewMin + xAxisRanges.NewMax) / 2;
        Lc.ViewXY.LineSeriesCursors[0].Visible = true;
    }

    private static void LogChartMessages(ChartMessageInfo info) =>
        Logger.Debug(info.Description + " " + info.Details);

    /// <summary>
    /// Turns an "m:ss" style string into seconds; XAxisRange and the window calculations treat the
    /// result as seconds on the X axis.
    /// </summary>
    private static double GetXAxisRangeValue(string value) => TimeFormatter.StringToSeconds(value);

    /// <summary>
    /// Returns null when the series cannot be solved at that X. Otherwise it returns the midpoint
    /// of the reported Y span: a YMin of 3 and a YMax of 5 give 4.
    /// </summary>
    private static double? SolveValueAccurate(PointLineSeries series, double xValue)
    {
        var seriesValueData = series.SolveYValueAtXValue(xValue);
        if (seriesValueData.SolveStatus != LineSeriesSolveStatus.OK)
        {
            return null;
        }

        return (seriesValueData.YMax + seriesValueData.YMin) / 2;
    }
}
