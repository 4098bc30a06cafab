/*
 * Sets up the appearance and interaction of one LanneRen chart and of the axes, series, bands,
 * markers and annotations on it. The constructor reads fonts, colours and a rendering setting
 * once, and every public method reuses them. Each change to chart objects is sent through
 * ChartUtils.ExecuteOnUiThread, and most of the methods bracket their changes with BeginUpdate and
 * EndUpdate so the chart is redrawn once per call. Some values are computed on the calling thread
 * before dispatch: tick lists, scale-type choices, margins, resource lookups and the slider-thumb
 * bitmap. The slider-line methods keep a shared style that the drag and drop methods switch
 * between: dotted at normal width, or solid at pressed width.
 */
#region Using Directives

using Ralrarex.Common.Resources;
using Ralrarex.Common.Utils;
using Ralrarex.Resources;
using Ralrarex.Visuals.ChartArea.Charts.Axes;
using Ralrarex.Visuals.ChartArea.Charts.Sliders;
using Ralrarex.Visuals.SensorPlugin;
using Ralrarex.Visuals.Utils;
using ElvaRo.WPF.Charting;
using ElvaRo.WPF.Charting.Annotations;
using ElvaRo.WPF.Charting.Axes;
using ElvaRo.WPF.Charting.EventMarkers;
using ElvaRo.WPF.Charting.SeriesXY;
using ElvaRo.WPF.Charting.Titles;
using ElvaRo.WPF.Charting.Views.ViewXY;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Ralrarex.Common.App;
using ElvaRo.WPF.Charting.Views;
using Color = System.Windows.Media.Color;
using Colors = System.Windows.Media.Colors;
using Font = System.Drawing.Font;
using FontWeights = System.Windows.FontWeights;
using Size = System.Windows.Size;
using Canvas = System.Windows.Controls.Canvas;
using SolidColorBrush = System.Windows.Media.SolidColorBrush;
using Path = System.Windows.Shapes.Path;
using WpfFont = ElvaRo.WPF.Charting.WpfFont;
using LcScaleType = ElvaRo.WPF.Charting.ScaleType;
using ScaleType = Ralrarex.Visuals.ChartArea.Charts.Axes.ScaleType;

#endregion

namespace Ralrarex.Visuals.ChartArea.Charts;

/// <summary>
/// Applies the shared look and locked-down mouse behaviour to one LanneRen and the axes,
/// series, bands and annotations placed on it. Every change to chart objects is passed through
/// ChartUtils.ExecuteOnUiThread, and most are wrapped in BeginUpdate/EndUpdate so they are applied
/// as one batch.
/// </summary>
public class ChartConfigurator
{
    #region Constructors

    /// <summary>
    /// Both dependencies are required and are checked before anything else. The font and colours
    /// are loaded here from the resource manager and kept for the whole life of the instance, so
    /// later resource changes do not reach this configurator.
    /// </summary>
    public ChartConfigurator(
        LanneRen lc,
        IResourceManager resourceManager)
    {
        _lc = lc ?? throw new ArgumentNullException(nameof(lc));
        _resourceManager = resourceManager ??
                           throw new ArgumentNullException(nameof(resourceManager));
        // These two calls use _resourceManager, so they must stay after the null check above. A
        // colour resource that is missing or not a Color makes its unboxing cast throw, which
        // stops construction.
        InitializeFont();
        InitializeColors();

        // If reading the setting throws, the exception is swallowed and _disableHwRendering keeps
        // its default of false, so the chart uses hardware rendering.
        try
        {
            if (AppSettings.Instance.DisableHardwareRendering())
            {
                _disableHwRendering = true;
            }
        }
        catch
        {
        }
    }

    #endregion

    #region Methods

    /// <summary>
    /// Applies the base look and locks down mouse input for the whole chart. It should run before
    /// the per-axis and per-series methods, because it replaces the chart background and margins
    /// they rely on.
    /// </summary>
    public void CustomizeChart()
    {
        ChartUtils.ExecuteOnUiThread(() =>
        {
            _lc.BeginUpdate();
            // Setting ChartName to null together with hiding Title further down keeps any chart
            // heading from taking space above the graph.
            _lc.ChartName = null;
            _lc.ChartBackground = new Fill
            {
                Color = _defaultBackgroundColor,
                GradientFill = GradientFill.Solid
            };
            // The two branches set the same anti-aliasing and font quality. They differ only in
            // the renderer device type: software-only when the setting asks for it, and automatic
            // with a preference otherwise.
            if (_disableHwRendering)
            {
                _lc.ChartRenderOptions.AntiAliasLevel = 3;
                _lc.ChartRenderOptions.FontsQuality = FontsRenderingQuality.High;
                _lc.ChartRenderOptions.DeviceType = RendererDeviceType.SoftwareOnlyD11;
            }
            else
            {
                _lc.ChartRenderOptions.AntiAliasLevel = 3;
                _lc.ChartRenderOptions.FontsQuality = FontsRenderingQuality.High;
                _lc.ChartRenderOptions.DeviceType = RendererDeviceType.AutoPreferD11;
            }
            _lc.Title.Visible = false;
            _lc.ViewXY.GraphBackground.Color = _defaultBackgroundColor;
            _lc.ViewXY.GraphBackground.GradientFill = GradientFill.Solid;
            _lc.ViewXY.LegendBoxes = null;
            // DropOldSeriesData lets the library discard series points that have scrolled out of
            // view, so long-running data does not keep growing memory.
            _lc.ViewXY.DropOldSeriesData = true;
            _lc.ViewXY.Border.Color = _borderColor;
            _lc.ViewXY.Border.RenderBehindSeries = false;
            _lc.ViewXY.Border.Visible = true;
            // All three mouse buttons and the wheel are given no zoom or pan action, so the user
            // cannot change axis ranges with the mouse; ranges change only through code.
            _lc.ViewXY.ZoomPanOptions.DevicePrimaryButtonAction =
                UserInteractiveDeviceButtonAction.None;
            _lc.ViewXY.ZoomPanOptions.AxisWheelAction = AxisWheelAction.None;
            _lc.ViewXY.ZoomPanOptions.DeviceSecondaryButtonAction =
                UserInteractiveDeviceButtonAction.None;
            _lc.ViewXY.ZoomPanOptions.DeviceTertiaryButtonAction =
                UserInteractiveDeviceButtonAction.None;
            _lc.ViewXY.ZoomPanOptions.RightToLeftZoomAction = RightToLeftZoomActionXY.ZoomToFit;
            // Sets a fixed top margin of 20 and turns off automatic margin adjustment inside the
            // same update batch, so the first redraw already uses the fixed margins.
            InitiallySetChartMargin(20d);
            _lc.EndUpdate();
        });
    }

    /// <summary>
    /// Styles an X axis to show elapsed time as minutes and seconds with fixed, non-interactive
    /// ranges. For example, a value of 125 seconds is labelled 02:05.
    /// </summary>
    public void CustomizeAsTimeFormattedAxis(AxisX axis)
    {
        ChartUtils.ExecuteOnUiThread(() =>
        {
            _lc.BeginUpdate();
            axis.Title = null;
            axis.AxisColor = Colors.Transparent;
            axis.AxisThickness = 1;
            axis.ScaleNibs = null;
            axis.ZoomingEnabled = false;
            axis.PanningEnabled = false;
            axis.AllowUserInteraction = false;
            axis.ValueType = AxisValueType.Time;
            axis.AutoDivSpacing = true;
            // Reversed makes values run from right to left. CustomizeAsScrollingAxis sets this
            // back to false, so whichever of the two is called last decides the direction.
            axis.Reversed = true;
            axis.AllowScaling = false;
            axis.AutoFormatLabels = false;
            axis.LabelsTimeFormat = "mm:ss";
            axis.LabelsVisible = true;
            axis.LabelsColor = Colors.Black;
            axis.LabelsFont = new WpfFont(_font);
            // Alignment.Far for both the labels and the major ticks places them on the outer side
            // of the axis line, away from the graph area.
            axis.LabelsPosition = Alignment.Far;
            axis.MajorGrid.Visible = true;
            axis.MajorGrid.Color = _gridColor;
            axis.MajorGrid.Pattern = LinePattern.Solid;
            axis.MajorDivTickStyle.Visible = true;
            axis.MajorDivTickStyle.Color = Colors.Black;
            axis.MajorDivTickStyle.Alignment = Alignment.Far;
            axis.MinorDivTickStyle.Visible = false;
            // ScrollMode None means the axis never moves by itself as data arrives; its range
            // changes only when code sets it.
            axis.ScrollMode = XAxisScrollMode.None;
            _lc.EndUpdate();
        });
    }

    /// <summary>
    /// Turns an X axis into one that follows incoming data. When showAxis is false (the default),
    /// the axis and its labels are hidden, but the major grid stays on so time divisions still show
    /// inside the graph.
    /// </summary>
    public void CustomizeAsScrollingAxis(AxisX axis, bool showAxis = false)
    {
        ChartUtils.ExecuteOnUiThread(() =>
        {
            _lc.BeginUpdate();
            axis.Visible = showAxis;
            axis.Title = null;
            axis.LabelsVisible = showAxis;
            // The time format is set even when labels are hidden, so showing the axis later gives
            // mm:ss labels without calling this again.
            axis.LabelsTimeFormat = "mm:ss";
            axis.LabelsColor = Colors.Black;
            axis.LabelsFont = new WpfFont(_font);
            axis.MajorDivTickStyle.Color = Colors.Black;
            axis.MajorGrid.Visible = true;
            axis.MinorDivTickStyle.Visible = false;
            axis.Reversed = false;
            axis.ScrollMode = XAxisScrollMode.Scrolling;
            _lc.EndUpdate();
        });
    }

    /// <summary>
    /// Gives an X or Y axis a fixed, non-interactive style. Y axes also lose their mini scale and
    /// automatic fitting, so their range changes only when code sets it.
    /// </summary>
    public void CustomizeAsStaticAxis(AxisXYBase axis)
    {
        ChartUtils.ExecuteOnUiThread(() =>
        {
            _lc.BeginUpdate();
            // Only the title and Y-specific settings depend on the axis type. Every other setting
            // goes through the shared AxisXYBase members, so any other axis type still gets the
            // common style.
            if (axis is AxisY axisY)
            {
                axisY.Title.Visible = false;
                axisY.MiniScale.Visible = false;
                axisY.AllowAutoYFit = false;
            }
            else if (axis is AxisX axisX)
            {
                axisX.Title.Visible = false;
            }

            axis.AxisColor = Colors.Transparent;
            axis.AxisThickness = 1;
            axis.AllowScrolling = false;
            axis.AllowScaling = false;
            axis.LabelsColor = Colors.Black;
            axis.LabelsFont = new WpfFont(_font);
            axis.ScaleNibs = null;
            axis.ZoomingEnabled = false;
            axis.PanningEnabled = false;
            axis.AllowUserInteraction = false;
            axis.AutoFormatLabels = false;

            // LogZeroClamp is set to 1 so the axis has a positive value to use in place of zero if
            // SetScaleType later switches it to logarithmic.
            axis.LogZeroClamp = 1d;
            axis.MajorGrid.Color = _gridColor;
            axis.MajorGrid.Pattern = LinePattern.Solid;
            axis.MajorGrid.Visible = true;
            axis.MajorDivTickStyle.Color = Colors.Black;
            axis.MajorDivTickStyle.Alignment = Alignment.Far;
            axis.MinorDivTickStyle.Visible = false;
            // The minor grid is styled and given nine divisions here, but it is not made visible.
            // SetScaleType turns it on only for the Logarithmic scale type.
            axis.MinorGrid.Color = _gridMinorColor;
            axis.MinorDivCount = 9;
            axis.MinorGrid.Pattern = LinePattern.Solid;
            _lc.EndUpdate();
        });
    }

    /// <summary>
    /// Applies the full static-axis style and then removes the major grid and major ticks for
    /// histogram X axes. The two overrides must come after CustomizeAsStaticAxis, which turns both
    /// of them on.
    /// </summary>
    public void CustomizeAsStaticHistogramAxisX(AxisX axis)
    {
        ChartUtils.ExecuteOnUiThread(() =>
        {
            _lc.BeginUpdate();
            CustomizeAsStaticAxis(axis);
            axis.MajorGrid.Visible = false;
            axis.MajorDivTickStyle.Visible = false;
            _lc.EndUpdate();
        });
    }

    /// <summary>
    /// Prepares a hidden Y axis for state lines with a fixed 0 to 100 range. AllowAutoYFit is
    /// turned off so automatic fitting cannot change that range; state series are drawn inside it.
    /// </summary>
    public void CustomizeAsStateAxis(AxisY axis)
    {
        ChartUtils.ExecuteOnUiThread(() =>
        {
            _lc.BeginUpdate();
            axis.Visible = false;
            axis.AllowScrolling = false;
            axis.AllowScaling = false;
            axis.MiniScale = null;
            axis.ScaleNibs = null;
            axis.ZoomingEnabled = false;
            axis.PanningEnabled = false;
            axis.AllowUserInteraction = false;

            axis.MinorDivTickStyle.Visible = false;
            axis.AllowAutoYFit = false;
            axis.SetRange(0, 100);
            _lc.EndUpdate();
        });
    }

    /// <summary>
    /// Replaces automatic ticks with one labelled major tick at each given position, all black and
    /// all tickLength long. An empty sequence gives an empty list, so the axis ends up with custom
    /// ticks enabled but no ticks at all.
    /// </summary>
    public void CustomizeEquidistantAxisTicksManually(AxisBase axis,
        IEnumerable<double> linearTickPositions,
        int tickLength,
        NumberFormat numberFormat,
        bool showGrid)
    {
        var customAxisTicks = new CustomAxisTickList();
        // ToList runs the projection on the calling thread, before dispatch, so the positions are
        // read once and the UI-thread lambda only assigns a finished list.
        customAxisTicks.AddRange(
            linearTickPositions.Select(tickPosition =>
            {
                // The label text comes from the number format's description string. For example,
                // with a format whose description is "0.0", position 2.5 is labelled "2.5".
                var tickText = tickPosition.ToNumberString(numberFormat.GetDescription());
                return new CustomAxisTick(axis, tickPosition, tickText, tickLength, true,
                    Colors.Black,
                    CustomTickStyle.MajorTick);
            }).ToList());

        ChartUtils.ExecuteOnUiThread(() =>
        {
            _lc.BeginUpdate();
            axis.AutoDivSpacing = false;
            axis.CustomTicksEnabled = true;
            axis.AutoFormatLabels = false;
            axis.CustomTicks = customAxisTicks;
            axis.InvalidateCustomTicks();
            _lc.EndUpdate();
        });
    }

    /// <summary>
    /// Unlike the equidistant version, this labels only the smallest and largest positions; every
    /// value in between is ignored. For example, {1, 10, 100, 1000} gives ticks at 1 and 1000 only.
    /// </summary>
    public void CustomizeNonEquidistantAxisTicksManually(AxisBase axis,
        IEnumerable<double> nonLinearTickPositions,
        int tickLength,
        NumberFormat numberFormat,
        bool showGrid)
    {
        // Min and Max each walk the sequence, so it is enumerated twice. On an empty sequence Min
        // throws InvalidOperationException on the calling thread, before the chart is touched.
        var min = nonLinearTickPositions.Min();
        var max = nonLinearTickPositions.Max();
        var customTicks = new CustomAxisTickList();
        // Here the NumberFormat value is passed to ToNumberString directly, where the equidistant
        // method passes its description string.
        customTicks.Add(new CustomAxisTick(axis, min,
            min.ToNumberString(numberFormat), tickLength, true, Colors.Black,
            CustomTickStyle.MajorTick));
        customTicks.Add(new CustomAxisTick(axis, max, max.ToNumberString(numberFormat),
            tickLength, true, Colors.Black, CustomTickStyle.MajorTick));
        ChartUtils.ExecuteOnUiThread(() =>
        {
            _lc.BeginUpdate();
            axis.AutoDivSpacing = false;
            axis.AutoFormatLabels = false;
            axis.CustomTicks = customTicks;
            axis.CustomTicksEnabled = true;
            axis.InvalidateCustomTicks();
            _lc.EndUpdate();
        });
    }

    /// <summary>
    /// Undoes either manual-tick method by turning custom ticks off and automatic division spacing
    /// back on. The custom tick list stays assigned on the axis but is no longer used.
    /// </summary>
    public void CustomizeTicksAutomatically(AxisBase axis)
    {
        ChartUtils.ExecuteOnUiThread(() =>
        {
            _lc.BeginUpdate();
            axis.CustomTicksEnabled = false;
            axis.AutoDivSpacing = true;
            _lc.EndUpdate();
        });
    }

    /// <summary>
    /// Maps the app's scale type to the chart library's scale type and decides whether the minor
    /// grid is shown. Normalized is drawn exactly like Linear; only Logarithmic shows the minor
    /// grid.
    /// </summary>
    public void SetScaleType(AxisBase axis, ScaleType scaleType)
    {
        LcScaleType lanneRenScaleType;
        bool minorGridIsVisible;
        switch (scaleType)
        {
            case ScaleType.Linear:
                lanneRenScaleType = LcScaleType.Linear;
                minorGridIsVisible = false;
                break;
            case ScaleType.Normalized:
                lanneRenScaleType = LcScaleType.Linear;
                minorGridIsVisible = false;
                break;
            case ScaleType.Logarithmic:
                lanneRenScaleType = LcScaleType.Logarithmic;
                minorGridIsVisible = true;
                break;
            // An unknown value throws on the calling thread, before any chart change is queued.
            default:
                throw new ArgumentOutOfRangeException(nameof(scaleType));
        }

        ChartUtils.ExecuteOnUiThread(() =>
        {
            _lc.BeginUpdate();
            axis.ScaleType = lanneRenScaleType;
            axis.MinorGrid.Visible = minorGridIsVisible;
            _lc.EndUpdate();
        });
    }

    public void SetNumberFormat(AxisBase axis, NumberFormat numberFormat)
    {
        // The label format is the enum's description string. This single assignment is not wrapped
        // in BeginUpdate/EndUpdate, so the chart may redraw for it on its own.
        ChartUtils.ExecuteOnUiThread(() => axis.LabelsNumberFormat = numberFormat.GetDescription());
    }

    /// <summary>
    /// Styles a continuous line series with a default width of 3 and turns off highlighting and
    /// user interaction.
    /// </summary>
    public void CustomizeAsLine(PointLineSeries series, Color color,
        double lineWidth = 3)
    {
        ChartUtils.ExecuteOnUiThread(() =>
        {
            _lc.BeginUpdate();
            series.AllowUserInteraction = false;
            series.Highlight = Highlight.None;
            series.LineStyle.Color = color;
            series.LineStyle.AntiAliasing = LineAntialias.Normal;
            series.LineStyle.Width = lineWidth;
            // With data breaking enabled and its value set to NaN, NaN samples split the line, so
            // missing data shows as gaps instead of being bridged.
            series.DataBreaking.Enabled = true;
            series.DataBreaking.Value = double.NaN;
            _lc.EndUpdate();
        });
    }

    /// <summary>
    /// Styles a line collection as a dotted line with a default width of 1.5, which is thinner than
    /// the series lines.
    /// </summary>
    public void CustomizeAsDottedLine(LineCollection collection, Color color,
        double lineWidth = 1.5)
    {
        ChartUtils.ExecuteOnUiThread(() =>
        {
            _lc.BeginUpdate();
            collection.AllowUserInteraction = false;
            collection.Highlight = Highlight.None;
            collection.LineStyle.Color = color;
            collection.LineStyle.Pattern = LinePattern.Dot;
            collection.LineStyle.AntiAliasing = LineAntialias.Normal;
            collection.LineStyle.Width = lineWidth;
            _lc.EndUpdate();
        });
    }

    /// <summary>
    /// Shows a series as points only. All three point colours are set to the same colour so each
    /// point is drawn flat, and width and height are equal so points keep the same aspect ratio.
    /// </summary>
    public void CustomizeAsPointsWithoutLine(PointLineSeries series, Color color,
        double pointSize = 15d)
    {
        ChartUtils.ExecuteOnUiThread(() =>
        {
            _lc.BeginUpdate();
            series.AllowUserInteraction = false;
            series.PointStyle.Color1 = series.PointStyle.Color2 = series.PointStyle.Color3 = color;
            series.PointStyle.Width = series.PointStyle.Height = pointSize;
            series.Highlight = Highlight.None;
            series.LineVisible = false;
            series.PointsVisible = true;
            _lc.EndUpdate();
        });
    }

    /// <summary>
    /// A binary line is the standard line style at width 4, one wider than the default of
    /// CustomizeAsLine.
    /// </summary>
    public void CustomizeAsBinaryLine(PointLineSeries series, Color color)
    {
        CustomizeAsLine(series, color, 4);
    }
    
    /// <summary>
    /// Bar lines use a fixed width of 13 and are drawn in front, so each segment looks like a thick
    /// bar rather than a stroke.
    /// </summary>
    public void CustomizeAsBarLine(LineCollection series, Color color)
    {
        ChartUtils.ExecuteOnUiThread(() =>
        {
            _lc.BeginUpdate();
            series.AllowUserInteraction = false;
            series.Highlight = Highlight.None;
            series.LineStyle.Color = color;
            series.LineStyle.AntiAliasing = LineAntialias.Normal;
            series.LineStyle.Width = 13d;
            series.Behind = false;
            _lc.EndUpdate();
        });
    }

    /// <summary>
    /// State lines use width 6 and the same NaN data breaking as CustomizeAsLine, so a NaN sample
    /// ends one state segment before the next one starts.
    /// </summary>
    public void CustomizeAsStateLine(PointLineSeries series, Color color)
    {
        ChartUtils.ExecuteOnUiThread(() =>
        {
            _lc.BeginUpdate();
            series.AllowUserInteraction = false;
            series.Highlight = Highlight.None;
            series.LineStyle.AntiAliasing = LineAntialias.Normal;
            series.LineStyle.Width = 6d;
            series.LineStyle.Color = color;
            series.DataBreaking.Enabled = true;
            series.DataBreaking.Value = double.NaN;
            _lc.EndUpdate();
        });
    }

    public void CustomizeBars(BarSeries barSeries)
    {
        ChartUtils.ExecuteOnUiThread(() =>
        {
            _lc.BeginUpdate();
            // Giving the gradient the same colour as the fill makes the bars a flat colour.
            // BorderWidth 0 and the hidden shadow keep neighbouring bars from being outlined.
            barSeries.Fill.Color = SignalColors.DiagnosisValueColor;
            barSeries.Fill.GradientColor = barSeries.Fill.Color;
            barSeries.BorderWidth = 0;
            barSeries.Shadow.Visible = false;
            barSeries.AllowUserInteraction = false;
            barSeries.LabelStyle.Visible = false;
            // Grouping is a chart-wide option, so setting it here makes every bar series in this
            // view overlap, not only the one passed in.
            _lc.ViewXY.BarViewOptions.Grouping = BarsGrouping.Overlapped;
            _lc.EndUpdate();
        });
    }

    /// <summary>
    /// Styles a band used behind a slider. A horizontal slider binds it to the bottom X axis and
    /// any other orientation to the left Y axis. It starts hidden, so the caller has to make it
    /// visible.
    /// </summary>
    public void CustomizeAsBackgroundBand(
        Band backgroundBand, SliderOrientation orientation)
    {
        // The brush is resolved on the calling thread, and only its Color value is carried into
        // the UI-thread lambda.
        var backgroundColor = _resourceManager
            .GetResource<SolidColorBrush>("Brush_LorsavoWebLightGrey").Color;
        ChartUtils.ExecuteOnUiThread(() =>
        {
            _lc.BeginUpdate();
            backgroundBand.Binding = orientation == SliderOrientation.Horizontal
                ? AxisBinding.Bottom
                : AxisBinding.Left;
            // Alpha 120 out of 255 makes the band about 47 percent opaque, so series behind it
            // remain visible through the grey tint.
            backgroundBand.Fill.Color =
                Color.FromArgb(120, backgroundColor.R,
                    backgroundColor.G, backgroundColor.B);
            backgroundBand.Fill.GradientFill = GradientFill.Solid;
            backgroundBand.AllowUserInteraction = false;
            backgroundBand.Visible = false;
            backgroundBand.BorderWidth = 0d;
            backgroundBand.Behind = true;
            _lc.EndUpdate();
        });
    }

    /// <summary>
    /// Uses the generated bitmap as the slider thumb. The position is in axis values, so the thumb
    /// moves with the data, while the size is in screen pixels, so it stays the bitmap's size when
    /// the axes zoom.
    /// </summary>
    public void CustomizeAsChartSliderThumb(AnnotationXY annotation,
        Color color)
    {
        // The bitmap is built before the batch starts. Its width and height give the annotation's
        // screen size below, so a 24 by 24 canvas gives a 24 by 24 pixel thumb.
        var thumbBitmapFrame = GenerateThumbBitmapFrame(color);
        ChartUtils.ExecuteOnUiThread(() =>
        {
            _lc.BeginUpdate();
            annotation.LocationCoordinateSystem = CoordinateSystem.AxisValues;
            annotation.Sizing = AnnotationXYSizing.ScreenCoordinates;
            annotation.SizeScreenCoords.Width = (float)thumbBitmapFrame.Width;
            annotation.SizeScreenCoords.Height = (float)thumbBitmapFrame.Height;
            annotation.Fill.Bitmap.Image = thumbBitmapFrame;
            annotation.Fill.Style = RectFillStyle.Bitmap;
            annotation.Fill.Bitmap.Layout = BitmapFillLayout.Stretch;
            annotation.Fill.Color = Colors.Transparent;
            annotation.Fill.GradientFill = GradientFill.Solid;
            // The label style with text hidden and no border or shadow leaves only the stretched
            // bitmap visible. The disabled resize, rotate, anchor and target options keep the user
            // from changing the thumb through the chart.
            annotation.Style = AnnotationStyle.Label;
            annotation.Highlight = Highlight.None;
            annotation.TextStyle.Visible = false;
            annotation.BorderVisible = false;
            annotation.Shadow.Visible = false;
            annotation.Behind = false;
            annotation.ClipInsideGraph = false;
            annotation.AllowResize = false;
            annotation.AllowRotate = false;
            annotation.AllowAnchorAdjust = false;
            annotation.AllowTargetMove = false;
            annotation.RenderBehindAxes = false;
            _lc.EndUpdate();
        });
    }

    /// <summary>
    /// Styles a screen-positioned label. The label sizes itself to its text with 2 units of padding
    /// on a background read from a resource, and its text uses the given colour.
    /// </summary>
    public void CustomizeAsTextAnnotation(AnnotationXY annotation,
        Color color)
    {
        var background = _resourceManager.GetResource<Color>("Color_White_80");
        ChartUtils.ExecuteOnUiThread(() =>
        {
            _lc.BeginUpdate();
            annotation.LocationCoordinateSystem = CoordinateSystem.ScreenCoordinates;
            annotation.Sizing = AnnotationXYSizing.Automatic;
            // The null-forgiving operator only silences nullable warnings. If Fill were null at
            // run time, this line would still throw on the UI thread.
            annotation.Fill!.Style = RectFillStyle.ColorOnly;
            annotation.Fill.Color = background;
            annotation.Fill.GradientColor = background;
            annotation.AutoSizePadding = 2;
            annotation.Style = AnnotationStyle.Label;
            annotation.Highlight = Highlight.None;
            annotation.TextStyle.Color = color;
            annotation.Shadow.Visible = false;
            annotation.AllowUserInteraction = false;
            annotation.ClipInsideGraph = false;
            annotation.Behind = false;
            annotation.RenderBehindAxes = false;
            annotation.BorderVisible = false;
            _lc.EndUpdate();
        });
    }

    /// <summary>
    /// Sets up a value marker as a borderless right triangle in the shared blue colour. Both the
    /// marker and its label start hidden, so callers have to show them.
    /// </summary>
    public void CustomizeAsValueMarker(SeriesEventMarker marker)
    {
        ChartUtils.ExecuteOnUiThread(() =>
        {
            _lc.BeginUpdate();
            marker.Symbol!.BorderWidth = 0;
            marker.Symbol.Shape = SeriesMarkerPointShape.RightTriangle;
            marker.Symbol.GradientFill = GradientFillPoint.Solid;
            marker.Symbol.Color1 = marker.Symbol.Color2 = marker.Symbol.Color3 = _lorsavoBlueColor;
            marker.AllowUserInteraction = false;
            marker.Label!.Visible = false;
            marker.Visible = false;
            _lc.EndUpdate();
        });
    }

    /// <summary>
    /// Prepares a blue label with white text and a white border. It is placed in screen coordinates
    /// with a screen-coordinate target and starts hidden.
    /// </summary>
    public void CustomizeAsValueAnnotation(AnnotationXY annotation)
    {
        ChartUtils.ExecuteOnUiThread(() =>
        {
            _lc.BeginUpdate();
            annotation.Fill!.Color = _lorsavoBlueColor;
            annotation.Fill.GradientFill = GradientFill.Solid;
            annotation.BorderLineStyle.Width = 1;
            annotation.BorderLineStyle.Color = Colors.White;
            annotation.Shadow.Visible = false;
            annotation.TargetCoordinateSystem = AnnotationTargetCoordinates.ScreenCoordinates;
            annotation.Visible = false;
            annotation.AllowUserInteraction = false;
            annotation.LocationCoordinateSystem = CoordinateSystem.ScreenCoordinates;
            annotation.TextStyle.Color = Colors.White;
            annotation.Style = AnnotationStyle.Label;
            annotation.Behind = false;
            annotation.RenderBehindAxes = false;
            annotation.ClipInsideGraph = false;
            _lc.EndUpdate();
        });
    }

    /// <summary>
    /// Prepares a hidden tooltip whose location is relative to its target. It has a white fill, a
    /// blue border and black text, and KeepVisible is set.
    /// </summary>
    public void CustomizeAsTooltipAnnotation(AnnotationXY annotation)
    {
        ChartUtils.ExecuteOnUiThread(() =>
        {
            _lc.BeginUpdate();
            annotation.Visible = false;
            annotation.Style = AnnotationStyle.Label;
            annotation.Shadow.Visible = false;
            annotation.LocationCoordinateSystem = CoordinateSystem.RelativeCoordinatesToTarget;
            annotation.KeepVisible = true;
            annotation.Behind = false;
            annotation.RenderBehindAxes = false;
            annotation.ClipInsideGraph = false;
            annotation.AllowUserInteraction = false;
            annotation.Fill!.Color = Colors.White;
            annotation.Fill.GradientFill = GradientFill.Solid;
            annotation.BorderLineStyle.Width = 1;
            annotation.BorderLineStyle.Color = _lorsavoBlueColor;
            annotation.TextStyle.Color = Colors.Black;
            _lc.EndUpdate();
        });
    }

    /// <summary>
    /// Applies the normal slider-line style, dotted at the helper's NormalWidth. The line's runtime
    /// type selects the local function used; a constant line also has its title hidden, and a
    /// cursor is drawn topmost and does not snap to points. Any other type throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    public void CustomizeAsChartSliderLine(ChartSliderLineHelper lineHelper,
        Color color)
    {
        // The begin and end calls are dispatched on their own, around the styling dispatch, so all
        // changes made in between fall inside one update batch.
        BeginLcUpdateOnUiThread();
        switch (lineHelper.Line)
        {
            case ConstantLine constantLine:
                ChartUtils.ExecuteOnUiThread(CustomizeForConstantLine);
                break;
            case LineSeriesCursor lineSeriesCursor:
                ChartUtils.ExecuteOnUiThread(CustomizeForLineSeriesCursor);
                break;
            default:
                throw new ArgumentOutOfRangeException(nameof(lineHelper.Line));
        }

        EndLcUpdateOnUiThread();

        void CustomizeForConstantLine()
        {
            // The local functions read lineHelper.Line again when they run, so the type is checked
            // once more there. If Line has changed to another type in the meantime, the function
            // does nothing.
            if (lineHelper.Line is not ConstantLine constantLine) return;
            constantLine.Title.Visible = false;
            constantLine.LineStyle.Color = color;
            constantLine.LineStyle.Pattern = LinePattern.Dot;
            constantLine.LineStyle.Width = lineHelper.NormalWidth;
            constantLine.Behind = false;
            constantLine.AllowUserInteraction = false;
        }

        void CustomizeForLineSeriesCursor()
        {
            if (lineHelper.Line is not LineSeriesCursor lineSeriesCursor) return;
            lineSeriesCursor.LineStyle.Color = color;
            lineSeriesCursor.LineStyle.Pattern = LinePattern.Dot;
            lineSeriesCursor.LineStyle.Width = lineHelper.NormalWidth;
            lineSeriesCursor.Style = CursorStyle.Topmost;
            lineSeriesCursor.Behind = false;
            lineSeriesCursor.AllowUserInteraction = false;
            lineSeriesCursor.SnapToPoints = false;
        }
    }

    /// <summary>
    /// Marks a slider line as being dragged by switching it to a solid line at the helper's
    /// PressedWidth. Colour and the other settings from CustomizeAsChartSliderLine stay as they
    /// were.
    /// </summary>
    public void CustomizeChartSliderLineAsDragged(
        ChartSliderLineHelper lineHelper)
    {
        BeginLcUpdateOnUiThread();
        switch (lineHelper.Line)
        {
            case ConstantLine constantLine:
                ChartUtils.ExecuteOnUiThread(CustomizeForConstantLine);
                break;
            case LineSeriesCursor lineSeriesCursor:
                ChartUtils.ExecuteOnUiThread(CustomizeForLineSeriesCursor);
                break;
            default:
                throw new ArgumentOutOfRangeException(nameof(lineHelper.Line));
        }

        EndLcUpdateOnUiThread();

        void CustomizeForConstantLine()
        {
            if (lineHelper.Line is not ConstantLine constantLine) return;
            constantLine.LineStyle.Pattern = LinePattern.Solid;
            constantLine.LineStyle.Width = lineHelper.PressedWidth;
        }

        void CustomizeForLineSeriesCursor()
        {
            if (lineHelper.Line is not LineSeriesCursor lineSeriesCursor) return;
            lineSeriesCursor.LineStyle.Pattern = LinePattern.Solid;
            lineSeriesCursor.LineStyle.Width = lineHelper.PressedWidth;
        }
    }

    /// <summary>
    /// Restores the style set by CustomizeAsChartSliderLine, dotted at NormalWidth, after a drag
    /// ends. It is the exact reverse of CustomizeChartSliderLineAsDragged.
    /// </summary>
    public void CustomizeChartSliderLineAsDropped(
        ChartSliderLineHelper lineHelper)
    {
        BeginLcUpdateOnUiThread();
        switch (lineHelper.Line)
        {
            case ConstantLine constantLine:
                ChartUtils.ExecuteOnUiThread(CustomizeForConstantLine);
                break;
            case LineSeriesCursor lineSeriesCursor:
                ChartUtils.ExecuteOnUiThread(CustomizeForLineSeriesCursor);
                break;
            default:
                throw new ArgumentOutOfRangeException(nameof(lineHelper.Line));
        }

        EndLcUpdateOnUiThread();

        void CustomizeForConstantLine()
        {
            if (lineHelper.Line is not ConstantLine constantLine) return;
            constantLine.LineStyle.Pattern = LinePattern.Dot;
            constantLine.LineStyle.Width = lineHelper.NormalWidth;
        }

        void CustomizeForLineSeriesCursor()
        {
            if (lineHelper.Line is not LineSeriesCursor lineSeriesCursor) return;
            lineSeriesCursor.LineStyle.Pattern = LinePattern.Dot;
            lineSeriesCursor.LineStyle.Width = lineHelper.NormalWidth;
        }
    }

    /// <summary>
    /// Gives the zoom rectangle a transparent fill and a black outline, so only the selected area's
    /// border is drawn.
    /// </summary>
    public void CustomizeRectangleZoom()
    {
        ChartUtils.ExecuteOnUiThread(() =>
        {
            _lc.BeginUpdate();
            _lc.ViewXY.ZoomPanOptions.ZoomRectFill = new Fill
            {
                Color = Colors.Transparent,
                GradientFill = GradientFill.Solid
            };
            _lc.ViewXY.ZoomPanOptions.ZoomRectLine = new LineStyle()
            {
                Color = Colors.Black
            };
            _lc.EndUpdate();
        });
    }

    /// <summary>
    /// Sets the same colour on both the outer chart background and the graph area, which is the
    /// condition GetBackgroundColor checks for.
    /// </summary>
    public void SetBackgroundColor(Color value)
    {
        ChartUtils.ExecuteOnUiThread(() =>
        {
            _lc.BeginUpdate();
            _lc.ChartBackground = new Fill
            {
                Color = value,
                GradientFill = GradientFill.Solid
            };
            _lc.ViewXY.GraphBackground.Color = value;
            _lc.EndUpdate();
        });
    }

    public Color GetBackgroundColor()
    {
        // The colour is returned only while both backgrounds match. Otherwise the result is
        // default(Color), with all channels zero. For example, after
        // SetBackgroundColor(Colors.White) this returns white, but if the graph area alone is
        // changed later it returns the zero colour.
        return _lc.ChartBackground.Color == _lc.ViewXY.GraphBackground.Color
            ? _lc.ChartBackground.Color
            : default;
    }

    public void SetAxisTickLabelsFontSize(AxisBase axis, double fontSize)
    {
        // Each call builds a new font from the shared one, with only the size changed, so earlier
        // calls' sizes are not kept and _font itself is never changed.
        ChartUtils.ExecuteOnUiThread(() => axis.LabelsFont = new WpfFont(_font)
        {
            Size = fontSize
        });
    }

    public void SetLeftChartMargin(LeftChartMargin margin,
        double fontSize = 12d)
    {
        // Each LeftChartMargin value carries a default width meant for a 12-point font, which is
        // scaled in proportion to the font size. For example, if a value's default were 60, font
        // size 18 would give 60 × 18 / 12 = 90.
        var desiredLeftMargin = margin.GetDefaultValue<double>() * fontSize / 12d;
        // The other three sides are read from the current margins, so only the left margin
        // changes.
        var margins = new Thickness(
            desiredLeftMargin,
            _lc.ViewXY.Margins.Top,
            _lc.ViewXY.Margins.Right,
            _lc.ViewXY.Margins.Bottom);
        // An unchanged margin returns early, which avoids a layout pass and a possible full
        // repaint.
        if (margins == _lc.ViewXY.Margins) return;
        ChartUtils.ExecuteOnUiThread(() =>
        {
            _lc.ViewXY.Margins = margins;
            // If any annotation has a bitmap fill, such as a slider thumb, the whole chart is
            // repainted after the margin change. Without this, those annotations are only redrawn
            // in the normal way.
            if (_lc.ViewXY.Annotations.Any(x => x.Fill.Bitmap.Image != null))
            {
                _lc.FullRepaint();
            }
        });
    }

    private void InitializeFont()
    {
        // A missing resource leaves _font null. A resource of another type makes the explicit cast
        // throw InvalidCastException.
        var uiFont = (UIFont)_resourceManager.GetResource("Font_ChartTickLabels");
        _font = uiFont?.CreateDrawingFont();
    }

    /// <summary>
    /// Each colour is unboxed from the resource manager. A missing key or a non-Color resource
    /// throws, and that ends construction.
    /// </summary>
    private void InitializeColors()
    {
        _defaultBackgroundColor =
            (Color)_resourceManager.GetResource("Color_ChartBackground");
        _lorsavoBlueColor = (Color)_resourceManager.GetResource("Color_LorsavoBlue");
        _gridColor = (Color)_resourceManager.GetResource("Color_ChartGrid");
        _gridMinorColor =
            (Color)_resourceManager.GetResource("Color_ChartMinorGrid");
        _borderColor =
            (Color)_resourceManager.GetResource("Color_ChartBorder");
    }

    /// <summary>
    /// Builds the slider-thumb image from two vector layers: the thumb shape in the given colour,
    /// and white arrows on top. The elements are created on the UI thread because WPF elements
    /// belong to the thread that creates them.
    /// </summary>
    private BitmapFrame GenerateThumbBitmapFrame(Color color)
    {
        var whiteColorBrush =
            _resourceManager.GetResource<SolidColorBrush>("Brush_White");
        var arrowsGeometry =
            _resourceManager.GetResource<Geometry>(nameof(Markups.GChartSliderThumbLayer2));
        var thumbGeometry =
            _resourceManager.GetResource<Geometry>(nameof(Markups.GChartSliderThumbLayer1));
        // thumbCanvas is assigned inside the dispatched lambda and then handed to
        // ConvertCanvasToBitmapFrame, so that dispatch has to have finished before the return line
        // reads it.
        Canvas thumbCanvas = null;
        ChartUtils.ExecuteOnUiThread(() =>
        {
            var thumb = new Path
            {
                Height = 24,
                Width = 24,
                Stretch = Stretch.Uniform,
                Fill = new SolidColorBrush
                {
                    Color = color
                },
                IsHitTestVisible = false,
                Data = thumbGeometry
            };
            // Using the thumb's height for both sides keeps the arrows layer the same 24 by 24
            // square as the thumb.
            var arrows = new Path
            {
                Height = thumb.Height,
                Width = thumb.Height,
                Stretch = Stretch.Uniform,
                Data = arrowsGeometry,
                Fill = whiteColorBrush
            };
            thumbCanvas = new Canvas
            {
                Width = thumb.Width,
                Height = thumb.Height
            };
            // Children added later are drawn above earlier ones, so the arrows must be added after
            // the thumb to appear on top of it.
            thumbCanvas.Children.Add(thumb);
            thumbCanvas.Children.Add(arrows);
        });
        return ConvertCanvasToBitmapFrame(thumbCanvas);
    }

    /// <summary>
    /// Turns off automatic margin adjustment so the fixed margins are kept. It sets the top, right
    /// (20) and bottom (30) margins, with the left at 0 as a placeholder. SetLeftChartMargin then
    /// replaces the left with the default width, reading the other three sides from the margins
    /// just set, so the order of these steps matters.
    /// </summary>
    private void InitiallySetChartMargin(double topMargin)
    {
        ChartUtils.ExecuteOnUiThread(() =>
        {
            _lc.BeginUpdate();
            _lc.ViewXY.AxisLayout.AutoAdjustMargins = false;
            _lc.ViewXY.Margins = new Thickness(0d, topMargin, 20d, 30d);
            SetLeftChartMargin(LeftChartMargin.Default);
            _lc.EndUpdate();
        });
    }

    /// <summary>
    /// Used by the slider-line methods, which start a batch, dispatch the styling separately, and
    /// close the batch with EndLcUpdateOnUiThread.
    /// </summary>
    private void BeginLcUpdateOnUiThread()
    {
        ChartUtils.ExecuteOnUiThread(() => _lc.BeginUpdate());
    }

    private void EndLcUpdateOnUiThread()
    {
        ChartUtils.ExecuteOnUiThread(() => _lc.EndUpdate());
    }

    /// <summary>
    /// Static, so it can be called without a configurator instance. It passes the key string from
    /// the app's resources to the chart library's static setter.
    /// </summary>
    public static void SetDeploymentKey()
    {
        LanneRen.SetDeploymentKey(Strings.Lck);
    }

    /// <summary>
    /// Renders the canvas into a bitmap the chart can use as an annotation fill. The layout
    /// transform is removed during measure and arrange so the canvas is laid out at its own
    /// unscaled size, and then it is restored.
    /// </summary>
    private static BitmapFrame ConvertCanvasToBitmapFrame(Canvas thumbCanvas)
    {
        BitmapFrame bitmapFrame = null;
        ChartUtils.ExecuteOnUiThread(() =>
        {
            var savedTransform = thumbCanvas.LayoutTransform;
            thumbCanvas.LayoutTransform = null;
            var size = new Size(thumbCanvas.Width, thumbCanvas.Height);
            thumbCanvas.Measure(size);
            thumbCanvas.Arrange(new Rect(size));
            thumbCanvas.LayoutTransform = savedTransform;
            // At 96 DPI one device-independent unit equals one pixel, so a 24 by 24 canvas becomes
            // a 24 by 24 pixel bitmap. The premultiplied alpha format keeps the transparent areas
            // around the thumb shape.
            var rtb = new RenderTargetBitmap((int)size.Width, (int)size.Height, 96, 96,
                PixelFormats.Pbgra32);
            rtb.Render(thumbCanvas);
            // Wrapping the rendered bitmap in a WriteableBitmap copies its pixels into a separate
            // bitmap before the frame is created.
            bitmapFrame = BitmapFrame.Create(new WriteableBitmap(rtb));
        });
        return bitmapFrame;
    }

    #endregion

    #region Private

    private readonly LanneRen _lc;
    private readonly IResourceManager _resourceManager;
    /// <summary>
    /// Set only in the constructor. It picks the software-only or the automatic renderer in
    /// CustomizeChart.
    /// </summary>
    private readonly bool _disableHwRendering;

    /// <summary>
    /// These colours and the font are read once at construction and shared by every styling method.
    /// _lorsavoBlueColor is used for value markers, value annotations and tooltip borders.
    /// </summary>
    private Color _lorsavoBlueColor;
    private Color _borderColor;
    private Color _defaultBackgroundColor;
    private Font _font;
    private Color _gridColor;
    private Color _gridMinorColor;
    #endregion
}
