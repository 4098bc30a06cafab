/*
 * Draws one legend box of the XY view, and includes a helper that shortens text with an ellipsis
 * so it fits a cell. PaintLegendBox builds two parallel lists: display entries, some marked as
 * group titles, and the series or layer objects behind them, chosen by the box's categorization.
 * It then walks the legend table grid cell by cell, row by row for horizontal layouts and column
 * by column otherwise, and hands each entry to a palette painter or a line-box painter. Text
 * layouts gathered during the walk are drawn in one clipped batch and then disposed. Shared state
 * comes from m_viewXY and the renderer m_rd.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.Design;

using System.Runtime.CompilerServices;
using System.Runtime;
using System.Collections.Generic;
using System.Linq;

using ElvaRo.WinForms.Charting.Views;
using ElvaRo.WinForms.Charting.Axes;
using ElvaRo.WinForms.Charting.Views.ViewXY;
using ElvaRo.WinForms.Charting.Views.ViewPie;
using ElvaRo.WinForms.Charting.Titles;
using ElvaRo.WinForms.Charting.SeriesPie;
using ElvaRo.WinForms.Charting.SeriesXY;
using ElvaRo.WinForms.Charting.Instruments;
using ElvaRo.WinForms.Charting.PaletteItems;
using ElvaRo.WinForms.Charting.Tools;
using ElvaRo.WinForms.CustomUI;
using ElvaRo.LicensingSystem;
using ElvaRo.RenderingEngine;
using ElvaRo.RenderingEngine.Direct2DEngine;
using ElvaRo.RenderingDefinitions;


namespace ElvaRo.WinForms.Charting
{
    #region LanneRen class
	public sealed partial class LanneRen : System.Windows.Forms.UserControl
	{
        /// <summary>
        /// Paints the legend box at iListIndex in m_viewXY.m_listLegendBoxes. The index also
        /// filters which series belong to this box, through each series' m_iLegendBoxIndex.
        /// </summary>
        private void PaintLegendBox(int iListIndex)
        {
            LegendBoxXY lb = m_viewXY.m_listLegendBoxes[iListIndex];

            // The scaled checkbox size is stored even for a hidden box, so it stays current
            // whether or not painting continues.
            lb.xLegendBoxCheckBoxSize = (int)(lb.m_iLegendBoxCheckBoxSizeBase * this.nswyn);

            if (!lb.m_bVisible)
                return;
            // PrepareLegendBox runs before any lb.xLegendBox layout value below is read.
            this.PrepareLegendBox(lb);
            // num and num2 are the box origin, taken from the grid cell padding. A box that is not
            // fixed in place is shifted by its user offset.
            int num = lb.xLegendBox.RectGridCellPaddingXLeft;
            int num2 = lb.xLegendBox.RectGridCellPaddingYTop;
            if (!lb.xPositionIsFixed && lb.m_offset != null)
            {
                num += lb.m_offset.X;
                num2 += lb.m_offset.Y;
            }
            // num3 combines the border width and the right padding offset. It is passed to the
            // background, title and metrics helpers.
            int num3 = lb.m_iBorderWidth + lb.xLegendBox.RectGridCellPaddingRightOffset;
            this.HandleBackground(lb, num, num2, lb.xLegendBox.RectGridWidth, lb.xLegendBox.RectGridHeight, num3, false);
            // With no series and no paletted series, only the background is drawn and no cells are
            // laid out.
            if (lb.xLegendBox.ListSeries != null && lb.xLegendBox.ListSeries.Count > 0 || lb.xLegendBox.PalettedSeries != null && lb.xLegendBox.PalettedSeries.Count > 0)
            {
                // flag stays true only when no non-intensity series shown in the legend belongs to
                // this box. The vertical metrics call receives it where the horizontal call
                // receives flag2.
                bool flag = true;
                bool flag4;
                if (lb.xLegendBox.ListSeries != null)
                {
                    foreach (SeriesBaseXY seriesBaseXY in lb.xLegendBox.ListSeries)
                    {
                        if (!(seriesBaseXY is IntensitySeriesBase) && seriesBaseXY.m_bShowInLegendBox && seriesBaseXY.m_iLegendBoxIndex == iListIndex)
                        {
                            flag = false;
                            break;
                        }
                    }
                }
                // list holds the text of each cell, and list2 holds the object behind each
                // non-title cell. Titles appear only in list, so the two are walked with separate
                // indexes (num5 and num6).
                List<LegendTable> list = new List<LegendTable>();
                List<object> list2 = new List<object>();
                // text receives each series name through GetSeriesName's out parameter.
                string text = "";
                if (lb.m_enumCategorization == LegendBoxCategorization.SeriesType)
                {
                    this.FillLegendTablesBySeriesType(ref lb.xLegendBox, list, list2, iListIndex);
                }
                else if (lb.m_enumCategorization == LegendBoxCategorization.YAxes)
                {
                    if (m_viewXY.m_listYAxes != null)
                    {
                        // The view's z-index flag is switched off while the axes and their series
                        // are enumerated, then restored at the end of the block.
                        bool bApplyZIndex = m_viewXY.m_bApplyZIndex;
                        m_viewXY.m_bApplyZIndex = false;
                        // num4 is the position of the current axis in m_listYAxes. It is compared
                        // with each series' m_iAssignYAxisIndex.
                        int num4 = 0;
                        foreach (AxisY axisY in m_viewXY.m_listYAxes)
                        {
                            // Adds at most one title row per axis, holding the axis title text,
                            // and only if some legend-shown series of this box is assigned to the
                            // axis. The break stops after the first match, so an axis with three
                            // such series still gets a single title.
                            foreach (SeriesBaseXY seriesBaseXY2 in from s in lb.xLegendBox.ListSeries
                                                                   where s.m_bShowInLegendBox
                                                                   orderby s.m_iLegendBoxIndex
                                                                   select s)
                            {
                                if (seriesBaseXY2.m_iLegendBoxIndex == iListIndex)
                                {
                                    if (num4 == seriesBaseXY2.m_iAssignYAxisIndex)
                                    {
                                        list.Add(new LegendTable(axisY.m_title.m_strTitleText, RectangleRD.Empty, true));
                                        break;
                                    }
                                }
                            }
                            // Lists this axis' series that are shown in this box under its title.
                            // A series is added to both lists only when GetSeriesName returns
                            // true.
                            foreach (SeriesBaseXY seriesBaseXY3 in from s in m_viewXY.GetSeriesOfAxisY(axisY)
                                                                   where s.m_bShowInLegendBox && s.m_iLegendBoxIndex == iListIndex && s.m_iAssignYAxisIndex == num4
                                                                   orderby s.m_iLegendBoxIndex
                                                                   select s)
                            {
                                if (seriesBaseXY3.GetSeriesName(out text))
                                {
                                    list.Add(new LegendTable(text, RectangleRD.Empty, false));
                                    list2.Add(seriesBaseXY3);
                                }
                            }
                            num4++;
                        }
                        m_viewXY.m_bApplyZIndex = bApplyZIndex;
                    }
                    // Intensity rendering layers that show text in the legend are appended after
                    // all axis groups, without a title row.
                    foreach (PersistentSeriesRenderingLayerBase persistentSeriesRenderingLayerBase in m_viewXY.m_listSeriesRenderingLayers)
                    {
                        if (persistentSeriesRenderingLayerBase is PersistentSeriesRenderingIntensityLayer)
                        {
                            PersistentSeriesRenderingIntensityLayer persistentSeriesRenderingIntensityLayer = persistentSeriesRenderingLayerBase as PersistentSeriesRenderingIntensityLayer;
                            if (persistentSeriesRenderingIntensityLayer.m_bShowTextInLegendBox)
                            {
                                list.Add(new LegendTable(persistentSeriesRenderingIntensityLayer.m_titleItem.m_strTitleText, RectangleRD.Empty, false));
                                list2.Add(persistentSeriesRenderingLayerBase);
                            }
                        }
                    }
                }
                else
                {
                    // Any other categorization lists every series of the box in m_iLegendBoxIndex
                    // order, filtered only by whether GetSeriesName returns true. Intensity layers
                    // follow.
                    foreach (SeriesBaseXY seriesBaseXY4 in from s in lb.xLegendBox.ListSeries
                                                           orderby s.m_iLegendBoxIndex
                                                           select s)
                    {
                        if (seriesBaseXY4.GetSeriesName(out text))
                        {
                            list.Add(new LegendTable(text, RectangleRD.Empty, false));
                            list2.Add(seriesBaseXY4);
                        }
                    }
                    foreach (PersistentSeriesRenderingLayerBase persistentSeriesRenderingLayerBase2 in m_viewXY.m_listSeriesRenderingLayers)
                    {
                        if (persistentSeriesRenderingLayerBase2 is PersistentSeriesRenderingIntensityLayer)
                        {
                            PersistentSeriesRenderingIntensityLayer persistentSeriesRenderingIntensityLayer2 = persistentSeriesRenderingLayerBase2 as PersistentSeriesRenderingIntensityLayer;
                            if (persistentSeriesRenderingIntensityLayer2.m_bShowTextInLegendBox)
                            {
                                list.Add(new LegendTable(persistentSeriesRenderingIntensityLayer2.m_titleItem.m_strTitleText, RectangleRD.Empty, false));
                                list2.Add(persistentSeriesRenderingLayerBase2);
                            }
                        }
                    }
                }
                int num5 = 0;
                int num6 = 0;
                // flag2 is true when the box has paletted series. flag3 additionally requires the
                // intensity scale to be visible. Both feed the cell metrics.
                bool flag2 = lb.xLegendBox.PalettedSeries != null && lb.xLegendBox.PalettedSeries.Count > 0;
                bool flag3 = flag2 && lb.m_legendBoxIntensityScale.m_bVisible;
                // Both horizontal layouts fill the table row by row: for 2 rows and 3 columns,
                // entries go to (0,0), (0,1), (0,2), then (1,0).
                if (lb.m_layout == LegendBoxLayout.HorizontalLeft || lb.m_layout == LegendBoxLayout.HorizontalRowSpan)
                {
                    // Scroll bar positions shift the cell contents. A missing scroll bar counts as
                    // position 0.
                    int num9 = (lb.m_horizontalScrollBar != null) ? ((int)lb.m_horizontalScrollBar.Value) : 0;
                    int num10 = (lb.m_verticalScrollBar != null) ? ((int)lb.m_verticalScrollBar.Value) : 0;
                    List<TextLayoutItem> list3 = new List<TextLayoutItem>();
                    for (int i = 0; i < lb.xLegendBox.TableRows; i++)
                    {
                        for (int j = 0; j < lb.xLegendBox.TableColumns; j++)
                        {
                            // This break only leaves the column loop. Once either list runs out,
                            // every later row breaks at its first column, so no more cells are
                            // painted.
                            if (num5 >= list.Count || num6 >= list2.Count)
                            {
                                break;
                            }
                            // Title cells are drawn by HandleLegendTitle, which reports through
                            // flag4 whether the object index should advance.
                            if (list[num5].IsLegendTitle)
                            {
                                this.HandleLegendTitle(lb, num, num2, j, i, lb.xLegendBox.CellWidth, lb.xLegendBox.CellHeight, num9, num10, num3, lb.xLegendBox.TitleMarginTop, lb.xTitleMarginBottom, list, num5, out flag4, list3);
                            }
                            else
                            {
                                // A non-title cell always consumes one object from list2.
                                flag4 = true;
                                object obj = list2[num6];
                                // By default the box's item color is used. With series title
                                // colors on, a series uses its fill color at maximum opacity and
                                // an intensity layer uses its title color.
                                ColorRD rgba = lb.m_rItemColor;
                                if (lb.m_bUseSeriesTitlesColors)
                                {
                                    if (obj is SeriesBaseXY)
                                    {
                                        rgba = (obj as SeriesBaseXY).GetFillColorMaxOpacity();
                                    }
                                    else if (obj is PersistentSeriesRenderingIntensityLayer)
                                    {
                                        rgba = (obj as PersistentSeriesRenderingIntensityLayer).m_titleItem.m_rTitleColor;
                                    }
                                }
                                int num11;
                                int num12;
                                int num13;
                                int num14;
                                int num15;
                                int num16;
                                int num17;
                                int num18;
                                // Computes the cell's pixel positions into the eight out values.
                                // The palette and line-box painters below use different subsets of
                                // them.
                                this.CalculateLegendBoxComponentsMetricsHorizontal(lb, num, num2, num3, num9, num10, i, j, lb.xLegendBox.CellHeight, lb.xLegendBox.CellWidth, lb.xLegendBox.CellSpacing, flag3, flag2, out num11, out num12, out num13, out num14, out num15, out num16, out num17, out num18, ref lb.xLegendBox.ListCellTableContent);
                                // Grid and mesh intensity series are drawn as a palette entry,
                                // using their own visibility, contour line and fill style.
                                if (obj is IntensityGridSeries || obj is IntensityMeshSeries)
                                {
                                    IntensitySeriesBase intensitySeriesBase = obj as IntensitySeriesBase;
                                    this.UsePaletteForLegend(num17, num18, num13, num14, intensitySeriesBase, lb.xLegendBox.m_rectPaletteForLegend, intensitySeriesBase.m_bVisible, intensitySeriesBase.m_bShowInLegendBox, intensitySeriesBase.m_contourLineStyle.m_dWidth, intensitySeriesBase.xContourLineColor, IntensityMeshSeries.GetFillStyle(intensitySeriesBase), intensitySeriesBase.m_title, intensitySeriesBase.m_palette, intensitySeriesBase.m_strUnitsText, 4, lb.xLegendBox.RemainingCells, ref lb.xLegendBox.ListCellTableContent, ref lb.xLegendBox.ListSurfacePalettes, ref lb.xLegendBox.SurfacesPaletted, list, list3, lb, true);
                                }
                                else if (obj is PersistentSeriesRenderingIntensityLayer)
                                {
                                    PersistentSeriesRenderingIntensityLayer persistentSeriesRenderingIntensityLayer3 = obj as PersistentSeriesRenderingIntensityLayer;
                                    // An intensity layer is treated as visible, with a zero-width
                                    // white contour and a PalettedByY fill, since it has no
                                    // contour settings of its own.
                                    this.UsePaletteForLegend(num17, num18, num13, num14, persistentSeriesRenderingIntensityLayer3, lb.xLegendBox.m_rectPaletteForLegend, true, persistentSeriesRenderingIntensityLayer3.m_bShowTextInLegendBox, 0.0, ColorRD.White, SurfaceFillStyle.PalettedByY, persistentSeriesRenderingIntensityLayer3.m_titleItem.xTitle, persistentSeriesRenderingIntensityLayer3.m_palette, persistentSeriesRenderingIntensityLayer3.m_strUnitsText, 4, lb.xLegendBox.RemainingCells, ref lb.xLegendBox.ListCellTableContent, ref lb.xLegendBox.ListSurfacePalettes, ref lb.xLegendBox.SurfacesPaletted, list, list3, lb, true);
                                }
                                else
                                {
                                    // Every other object is painted as a line box with an optional
                                    // checkbox. The cast yields null for a non-series object.
                                    this.PaintLegendBoxComponentLineBox(lb, obj as SeriesBaseXY, list[num5].m_strLegendTable, rgba, lb.xLegendBox.m_rectPaletteForLegend, num13, num14, lb.xLegendBoxCheckBoxSize, num15, num16, lb.m_fontLegendBoxItem, lb.m_rTextColor, num11, num12, lb.xLegendBox.CellHeight, lb.m_bShowCheckboxes, ref list3);
                                }
                            }
                            // Advancing num6 only when flag4 is set keeps list2 aligned with list.
                            // For list = [AxisTitle, s1, s2] and list2 = [s1, s2], a title cell
                            // that reports false leaves num6 at 0, so the next cell gets s1.
                            if (flag4)
                            {
                                num6++;
                            }
                            num5++;
                        }
                    }
                    // All text gathered for the cells is drawn in one call, clipped to the visible
                    // part of the box. An empty or inverted area skips drawing but still disposes
                    // the items.
                    RectangleRD visibleClippingArea = this.GetVisibleClippingArea(lb, false);
                    if (visibleClippingArea.Height > 0f && visibleClippingArea.Width > 0f)
                    {
                        // The previous clip rectangle is restored so that later drawing is not
                        // clipped to this legend box.
                        RectangleRD existing = this.m_rd.GetRenderingClippingRect();
                        this.m_rd.SetRenderingClippingRect(visibleClippingArea);
                        this.m_rd.DrawTextLayouts(list3, false);
                        this.m_rd.SetRenderingClippingRect(existing);
                    }
                    // The text layout items are disposed here once drawn, so none outlive this
                    // paint pass.
                    foreach (TextLayoutItem disposable in list3)
                    {
                        disposable.Dispose();
                    }
                    return;
                }
                // Vertical layouts fill the table column by column: for 3 rows and 2 columns,
                // entries go to (0,0), (1,0), (2,0), then (0,1).
                int num19 = (lb.m_horizontalScrollBar != null) ? ((int)lb.m_horizontalScrollBar.Value) : 0;
                int num20 = (lb.m_verticalScrollBar != null) ? ((int)lb.m_verticalScrollBar.Value) : 0;
                List<TextLayoutItem> list4 = new List<TextLayoutItem>();
                for (int k = 0; k < lb.xLegendBox.TableColumns; k++)
                {
                    for (int l = 0; l < lb.xLegendBox.TableRows; l++)
                    {
                        // As in the horizontal pass, this break leaves only the row loop, so later
                        // columns stop at their first cell.
                        if (num5 >= list.Count || num6 >= list2.Count)
                        {
                            break;
                        }
                        if (list[num5].IsLegendTitle)
                        {
                            this.HandleLegendTitle(lb, num, num2, k, l, lb.xLegendBox.CellWidth, lb.xLegendBox.CellHeight, num19, num20, num3, lb.xLegendBox.TitleMarginTop, lb.xTitleMarginBottom, list, num5, out flag4, list4);
                        }
                        else
                        {
                            object obj2 = list2[num6];
                            flag4 = true;
                            ColorRD color = lb.m_rItemColor;
                            // Unlike the horizontal pass, only series take their fill color here.
                            // Intensity layers keep the box's item color.
                            if (lb.m_bUseSeriesTitlesColors && obj2 is SeriesBaseXY)
                            {
                                color = (obj2 as SeriesBaseXY).GetFillColorMaxOpacity();
                            }
                            int num21;
                            int num22;
                            int num23;
                            int num24;
                            int num25;
                            int num26;
                            int num27;
                            int num28;
                            // The row (l) is passed before the column (k), matching the argument
                            // order of the horizontal call.
                            this.CalculateLegendBoxComponentsMetricsVertical(lb, num, num2, num3, num19, num20, l, k, lb.xLegendBox.CellHeight, lb.xLegendBox.CellWidth, lb.xLegendBox.CellSpacing, flag3, flag, out num21, out num22, out num23, out num24, out num25, out num26, out num27, out num28, ref lb.xLegendBox.ListCellTableContent);
                            if (obj2 is IntensityGridSeries || obj2 is IntensityMeshSeries)
                            {
                                IntensitySeriesBase intensitySeriesBase2 = obj2 as IntensitySeriesBase;
                                this.UsePaletteForLegendVertical(num27, num28, intensitySeriesBase2, lb.xLegendBox.m_rectPaletteForLegend, lb.xLegendBox.LegendPaletteSize, false, num23, num24, intensitySeriesBase2.m_bVisible, intensitySeriesBase2.m_bShowInLegendBox, intensitySeriesBase2.m_contourLineStyle.m_dWidth, intensitySeriesBase2.xContourLineColor, IntensityMeshSeries.GetFillStyle(intensitySeriesBase2), intensitySeriesBase2.m_title, intensitySeriesBase2.m_palette, intensitySeriesBase2.m_strUnitsText, 4, lb.xLegendBox.RemainingCells, ref lb.xLegendBox.ListCellTableContent, ref lb.xLegendBox.ListSurfacePalettes, ref lb.xLegendBox.SurfacesPaletted, list, list4, lb);
                            }
                            else if (obj2 is PersistentSeriesRenderingIntensityLayer)
                            {
                                PersistentSeriesRenderingIntensityLayer persistentSeriesRenderingIntensityLayer4 = obj2 as PersistentSeriesRenderingIntensityLayer;
                                // Uses the same fixed visibility, contour and fill values as the
                                // horizontal intensity-layer case.
                                this.UsePaletteForLegendVertical(num27, num28, persistentSeriesRenderingIntensityLayer4, lb.xLegendBox.m_rectPaletteForLegend, lb.xLegendBox.LegendPaletteSize, false, num23, num24, true, persistentSeriesRenderingIntensityLayer4.m_bShowTextInLegendBox, 0.0, ColorRD.White, SurfaceFillStyle.PalettedByY, persistentSeriesRenderingIntensityLayer4.m_titleItem.xTitle, persistentSeriesRenderingIntensityLayer4.m_palette, persistentSeriesRenderingIntensityLayer4.m_strUnitsText, 4, lb.xLegendBox.RemainingCells, ref lb.xLegendBox.ListCellTableContent, ref lb.xLegendBox.ListSurfacePalettes, ref lb.xLegendBox.SurfacesPaletted, list, list4, lb);
                            }
                            else
                            {
                                this.PaintLegendBoxComponentLineBox(lb, obj2 as SeriesBaseXY, list[num5].m_strLegendTable, color, lb.xLegendBox.m_rectPaletteForLegend, num23, num24, lb.xLegendBoxCheckBoxSize, num25, num26, lb.m_fontLegendBoxItem, lb.m_rTextColor, num21, num22, lb.xLegendBox.CellHeight, lb.m_bShowCheckboxes, ref list4);
                            }
                        }
                        // Same alignment rule as the horizontal pass: titles may leave num6 in
                        // place.
                        if (flag4)
                        {
                            num6++;
                        }
                        num5++;
                    }
                }
                // The batched text draw, clip restore and disposal mirror the end of the
                // horizontal pass.
                RectangleRD visibleClippingArea2 = this.GetVisibleClippingArea(lb, false);
                if (visibleClippingArea2.Height > 0f && visibleClippingArea2.Width > 0f)
                {
                    RectangleRD existing2 = this.m_rd.GetRenderingClippingRect();
                    this.m_rd.SetRenderingClippingRect(visibleClippingArea2);
                    this.m_rd.DrawTextLayouts(list4, false);
                    this.m_rd.SetRenderingClippingRect(existing2);
                }
                foreach (TextLayoutItem disposable2 in list4)
                {
                    disposable2.Dispose();
                }
            }
        }

        /// <summary>
        /// Shortens the text string with an ellipsis until it fits
        /// in the cell (specified with ZeroBoundingBox).
        /// </summary>
        private void ScaleUpIntensitiesInCell(ref string strTextToRender, FontItem font, MeasureString measureString, ref RectangleRD rectZeroBox, int xCellPadding)
        {
            // A null string is left unchanged.
            if (strTextToRender != null)
            {
                // num is the character count kept before the ellipsis. Strings of zero or one
                // character skip measuring and become a lone ellipsis at the bottom.
                int num = strTextToRender.Length - 1;
                if (0 < num)
                {
                    // Determine Text width.
                    string text = strTextToRender;
                    // measureString is the caller's measuring delegate, called once for the full
                    // text and again after each trim.
                    RectangleRD rectangleRD = measureString(text, font);
                    // Perform measurements removing one char from the test, until width is ok.
                    while (rectZeroBox.Width + rectZeroBox.X - xCellPadding < rectangleRD.Width && 0 < num)
                    {
                        // The first decrement already drops two characters, so "ABCDE" becomes
                        // "ABC…" on the first pass, then "AB…", and so on.
                        num--;
                        if (0 < num)
                        {
                            text = strTextToRender.Substring(0, num) + "…";
                            rectangleRD = measureString(text, font);
                        }
                        else
                        {
                            // When nothing but the ellipsis remains, the loop ends without
                            // measuring it, so the returned "…" may still be wider than the space.
                            text = "…";
                            break;
                        }
                    }
                    // Text that already fits is returned unchanged, because the loop body never
                    // ran.
                    strTextToRender = text;
                    return;
                }
                // Reached for strings with fewer than two characters, including the empty string.
                strTextToRender = "…";
            }
        }
    }
    #endregion
}
