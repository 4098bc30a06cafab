/*
 * Applies a shared look and fixed, non-interactive behaviour to charts and their axes. The
 * constructor reads fonts and colors once from the resource manager and checks the application
 * setting for hardware rendering. The three Apply methods then only write properties onto the
 * chart or axis they are given, so they can be called on any number of charts in any order. They
 * use the fonts and colors cached at construction, so resource changes made afterwards are not
 * picked up.
 */
using System.Windows;
using System.Windows.Media;
using ElvaRo.WPF.Charting;
using ElvaRo.WPF.Charting.Axes;
using ElvaRo.WPF.Charting.Views;
using Ralrarex.Common.Resources;
using Ralrarex.Visuals.Utils;
using Ralrarex.Common.App;
using Font = System.Drawing.Font;

namespace Ralrarex.Visuals.LanneRens.Configuration;

public class ChartConfigurator
{
    private readonly Common.Resources.IResourceManager _resourceManager;
    private Color _lorsavoMidGray;
    private Color _borderColor;
    private Font _chartAxisFont;
    private Font _font;

    private Color _gridColor;
    /// <summary>
    /// Set only when the application setting asks for disabled hardware rendering; it picks the
    /// render branch in ApplyCommonChartConfiguration.
    /// </summary>
    private readonly bool _disableHwRendering;

    public ChartConfigurator(Common.Resources.IResourceManager resourceManager)
    {
        _resourceManager = resourceManager;
        // Fonts and colors are loaded before the setting is checked. An exception from a resource
        // lookup propagates out of the constructor, while one from reading the setting is caught
        // and leaves _disableHwRendering false.
        InitializeFont();
        InitializeColors();
        try
        {
            if (AppSettings.Instance.DisableHardwareRendering())
            {
                _disableHwRendering = true;
            }
        }
        catch { }
    }

    /// <summary>
    /// Sets the x axis up for display only. Zooming, panning, scaling and user interaction are off,
    /// labels are centered in the tick label font, and only the major grid and major ticks are
    /// drawn.
    /// </summary>
    public void ApplyCommonXAxisConfiguration(AxisX xAxis)
    {
        xAxis.Title.Visible = false;
        xAxis.Title.Color = _lorsavoMidGray;
        xAxis.MajorDivTickStyle.Color = _lorsavoMidGray;
        xAxis.AxisColor = Colors.Transparent;
        xAxis.AxisThickness = 1;
        xAxis.ZoomingEnabled = false;
        xAxis.PanningEnabled = false;
        xAxis.AllowUserInteraction = false;
        xAxis.AllowScaling = false;
        xAxis.AutoFormatLabels = false;
        xAxis.LabelsVisible = true;
        xAxis.LabelsColor = Colors.Black;
        xAxis.LabelsFont = new WpfFont(_font);
        xAxis.LabelsPosition = Alignment.Center;
        xAxis.MajorGrid.Visible = true;
        xAxis.MajorGrid.Color = _gridColor;
        xAxis.MajorGrid.Pattern = (LinePattern)(~0);
        xAxis.MajorDivTickStyle.Visible = true;
        xAxis.MajorDivTickStyle.Color = Colors.Black;
        xAxis.MajorDivTickStyle.Alignment = Alignment.Center;
        xAxis.MinorDivTickStyle.Visible = false;
        xAxis.MinorGrid.Visible = false;
        xAxis.Title.Shadow.Style = TextShadowStyle.None;

        // Setze den Abstand zwischen den Beschriftungen
        xAxis.AutoDivSpacing = true;
        xAxis.AutoDivSeparationPercent = 25; // 25 % der verfügbaren Breite
    }

    /// <summary>
    /// Sets up a y axis with a bold title aligned to the axis top, 75 from the axis, and labels in
    /// the tick label font. Minor grid and ticks are hidden, and zooming, panning, scrolling and
    /// scaling are off.
    /// </summary>
    public void ApplyCommonYAxisConfiguration(AxisY yAxis)
    {
        yAxis.MinorGrid.Visible = false;

        yAxis.MiniScale.Visible = false;

        yAxis.Units.Visible = false;
        yAxis.AutoDivSeparationPercent = 0;


        yAxis.Title.Visible = true;
        yAxis.Title.DistanceToAxis = 75;
        yAxis.Title.AllowDragging = false;
        yAxis.Title.AllowUserInteraction = false;
        yAxis.Title.Color = Colors.Black;
        yAxis.Title.HorizontalAlign = YAxisTitleAlignmentHorizontal.YaxisTop;
        yAxis.Title.Shadow.Style = TextShadowStyle.None;
        // Derived from the axis label font with bold forced on; if that font resource was missing,
        // _chartAxisFont is null here.
        yAxis.Title.Font = new WpfFont(_chartAxisFont)
        {
            Bold = true
        };
        yAxis.MinorDivTickStyle.Visible = false;
        yAxis.AxisColor = Colors.Transparent;
        yAxis.AxisThickness = 1;
        yAxis.AllowScrolling = false;
        yAxis.AllowScaling = false;
        yAxis.LabelsColor = Colors.Black;
        yAxis.LabelsFont = new WpfFont(_font);
        // At most three decimals with no trailing zeros: 2.5 shows as 2.5, 1.23456 as 1.235 and 3
        // as 3.
        yAxis.LabelsNumberFormat = "0.###";
        yAxis.ScaleNibs = null;
        yAxis.ZoomingEnabled = false;
        yAxis.PanningEnabled = false;
        yAxis.AllowUserInteraction = false;
        yAxis.AutoFormatLabels = false;
        yAxis.LogZeroClamp = 1;

        // attributes for horizontal grids
        yAxis.MajorGrid.Color = _gridColor;
        yAxis.MajorGrid.Pattern = (LinePattern)(~0);
        yAxis.MajorGrid.Visible = true;
        yAxis.MajorDivTickStyle.Color = Colors.Black;
        yAxis.MajorDivTickStyle.Alignment = Alignment.Center;

        yAxis.AutoDivSpacing = true;
        yAxis.AutoDivSeparationPercent = 75;
    }

    /// <summary>
    /// Gives the chart a plain white background with a visible border and hides the title. It
    /// stacks the y axes with a gap of 75 between segments, switches off every mouse zoom and pan
    /// action, and chooses software or automatic rendering from the cached setting.
    /// </summary>
    public void ApplyCommonChartConfiguration(LanneRen lc)
    {
        lc.Title.Text = "";
        lc.Title.Visible = false;
        lc.ViewXY.DropOldSeriesData = true;
        lc.ViewXY.DropOldEventMarkers = true;
        lc.ChartBackground.Color = Colors.White;
        lc.ChartBackground.GradientColor = Colors.White;
        lc.ViewXY.GraphBackground.Color = Colors.White;
        lc.ViewXY.GraphBackground.GradientColor = Colors.White;
        lc.ViewXY.GraphBackground.GradientFill = GradientFill.Solid;

        lc.ViewXY.Border.Color = _borderColor;
        lc.ViewXY.Border.RenderBehindSeries = false;
        lc.ViewXY.Border.Visible = true;

        lc.ViewXY.AxisLayout.XAxisTitleAutoPlacement = false;

        // YAxis-Titel soll nicht automatisch platziert werden
        lc.ViewXY.AxisLayout.YAxisTitleAutoPlacement = false;


        lc.ViewXY.AxisLayout.YAxesLayout = YAxesLayout.Stacked;
        lc.ViewXY.AxisLayout.SegmentsGap = 75;
        lc.ViewXY.AxisLayout.XAxisAutoPlacement = XAxisAutoPlacement.BothSidesAvailable;
        lc.ViewXY.AxisLayout.YAxisAutoPlacement = YAxisAutoPlacement.LeftAndRight;
        lc.ViewXY.AxisLayout.AutoAdjustMargins = true;

        lc.ViewXY.ZoomPanOptions.DevicePrimaryButtonAction = UserInteractiveDeviceButtonAction.None;
        lc.ViewXY.ZoomPanOptions.AxisWheelAction = AxisWheelAction.None;
        lc.ViewXY.ZoomPanOptions.DeviceSecondaryButtonAction = UserInteractiveDeviceButtonAction.None;
        lc.ViewXY.ZoomPanOptions.DeviceTertiaryButtonAction = UserInteractiveDeviceButtonAction.None;
        lc.ViewXY.ZoomPanOptions.RightToLeftZoomAction = RightToLeftZoomActionXY.ZoomOut;
        lc.ViewXY.ZoomPanOptions.AutoYFit.Enabled = false;
        lc.ViewXY.ZoomPanOptions.ZoomRectFill = new() { Color = Colors.Transparent, GradientFill = GradientFill.Solid };
        lc.ViewXY.ZoomPanOptions.ZoomRectLine = new() { Color = Colors.Black };

        lc.ViewXY.ZoomPanOptions.RectangleZoomLimitInsideGraph = true;

        lc.ViewXY.AutoSpaceLegendBoxes = true;
        // Thickness takes left, top, right and bottom, so the graph gets 75 on the left, 10 on
        // top, 20 on the right and 40 at the bottom.
        lc.ViewXY.Margins = new Thickness(75, 10, 20, 40);

        // Forced software rendering uses anti-alias level 3. Otherwise the device type is left to
        // the library and level 6 is used.
        if (_disableHwRendering)
        {
            lc.ChartRenderOptions.AntiAliasLevel = 3;
            lc.ChartRenderOptions.FontsQuality = FontsRenderingQuality.ForceClearType;
            lc.ChartRenderOptions.DeviceType = RendererDeviceType.SoftwareForced;
        }
        else
        {
            lc.ChartRenderOptions.AntiAliasLevel = 6;
            lc.ChartRenderOptions.FontsQuality = FontsRenderingQuality.ForceClearType;
            // Default Verhalten (kann abhängig von bereits gesetzten Optionen erweitert werden)
            lc.ChartRenderOptions.DeviceType = RendererDeviceType.Auto;
        }
    }



    /// <summary>
    /// A missing font resource leaves the matching font null instead of throwing, because both the
    /// cast and the null-conditional call pass null through.
    /// </summary>
    private void InitializeFont()
    {
        var resource = (UIFont)_resourceManager.GetResource("Font_ChartTickLabels");
        _font = resource?.CreateDrawingFont();

        var resource2 = (UIFont)_resourceManager.GetResource("Font_ChartAxisLabels");
        _chartAxisFont = resource2?.CreateDrawingFont();
    }

    /// <summary>
    /// Color is a value type, so the two casts unbox: a missing or non-Color resource throws out of
    /// the constructor.
    /// </summary>
    private void InitializeColors()
    {
        _gridColor = (Color)_resourceManager.GetResource("Color_ChartGrid");

        _borderColor = (Color)_resourceManager.GetResource("Color_ChartBorder");
        _lorsavoMidGray = _resourceManager.GetResource<Color>("Color_LorsavoMidGray");
    }
}
