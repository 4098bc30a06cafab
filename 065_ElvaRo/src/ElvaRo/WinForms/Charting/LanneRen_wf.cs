/*
 * Builds the legend box of the polar view as a list of render objects and draws them clipped to
 * the box, and also draws the zoom rectangles, the circular graph background fill and the rotated
 * axis titles. The legend pass first flattens the view's series, sectors and intensity grids into
 * two parallel lists, one of entries with their text and one of the items they stand for. It then
 * walks a grid of rows and columns, measures each cell and paints a marker or palette sample into
 * it. The shared renderer m_rd takes the draw calls, and the legend pass leaves its clip rectangle
 * reset to empty when it ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ElvaRo.RenderingDefinitions;
using ElvaRo.WinForms.Charting.Axes;
using ElvaRo.WinForms.Charting.Titles;
using ElvaRo.WinForms.Charting.SeriesPolar;
using ElvaRo.WinForms.Charting.Views.ViewPolar;
using ElvaRo.WinForms.Charting.Views.ViewRound;

namespace ElvaRo.WinForms.Charting
{
	/// <summary>
	/// LanneRen control
	/// </summary>
	public sealed partial class LanneRen : UserControl, IChartNode
	{
		private void FireUpNoRender(LegendBoxLayoutMetrics layout)
		{
			// Nothing is drawn unless a renderer exists and the legend box is present and visible.
			if (
				this.m_rd != null && 
				this.m_viewPolar.m_legendBox != null &&
				this.m_viewPolar.m_legendBox.m_bVisible
				)
			{
				this.m_rd.SetBatching(false);
				LegendBoxPolar lb = this.m_viewPolar.m_legendBox as LegendBoxPolar;
				// The check box size is recomputed on every pass from its base size scaled by
				// nswyn, so a change in that factor takes effect at the next draw.
				lb.CheckBoxSize = (int)(lb.m_iLegendBoxCheckBoxSizeBase * this.nswyn);
				if (lb != null)
					lb.Prepare(this.m_viewPolar);
				int numDistanceBetweenColumnsBase = 5;
				System.Collections.Generic.List<Views.ViewRound.RoundItemBase> items = this.m_viewPolar.GetRoundItems();
				// Titles are handled before the item loop, so they are handled even when there are
				// no items or sectors to list.
				this.HandleLegendBoxTitles(lb, layout.ItemWidth, layout.ItemHeight, layout.TitleWidth, layout.TitleHeight, numDistanceBetweenColumnsBase, false);
				if (items.Count > 0 || (this.m_viewPolar.m_listSectors != null && this.m_viewPolar.m_listSectors.Count > 0))
				{
					// Both lists are filled in step: categories gets an entry for every heading
					// and item, while itemsSeperateFoGridLocations gets only the non-heading
					// items, in the same order. The drawing loops rely on this, using groupCounter
					// to index categories and numItemIntCounter to index items.
					System.Collections.Generic.List<LegendBoxCategoryEntry> categories = new System.Collections.Generic.List<LegendBoxCategoryEntry>();
					System.Collections.Generic.List<object> itemsSeperateFoGridLocations = new System.Collections.Generic.List<object>();
					// Grouping by series type adds a heading only when the layout reports that
					// kind is present, followed by its visible members sorted by ZOrder.
					if (lb.m_enumCategorization == PolarLegendBoxCategorization.SeriesType)
					{
						if (layout.HasAreaSeries) categories.Add(new LegendBoxCategoryEntry(lb.AreaSeriesCategoryTitle, RectangleRD.Empty, true));
						foreach (ElvaRo.WinForms.Charting.SeriesPolar.AreaSeriesPolar items2 in this.m_viewPolar.m_listAreaSeriesPolar.Where(item => item.m_bShowInLegendBox).OrderBy(item => item.m_ZOrder))
						{
							categories.Add(new LegendBoxCategoryEntry(items2.m_title.m_strTitleText, RectangleRD.Empty, false));
							itemsSeperateFoGridLocations.Add(items2);
						}
						if (layout.HasLineSeries) categories.Add(new LegendBoxCategoryEntry(lb.LineSeriesCategoryTitle, RectangleRD.Empty, true));
						foreach (ElvaRo.WinForms.Charting.SeriesPolar.PointLineSeriesPolar items2 in this.m_viewPolar.m_listPolarLineSeries.Where(item => item.m_bShowInLegendBox).OrderBy(item => item.m_ZOrder))
						{
							categories.Add(new LegendBoxCategoryEntry(items2.m_title.m_strTitleText, RectangleRD.Empty, false));
							itemsSeperateFoGridLocations.Add(items2);
						}
						if (layout.HasSectors) categories.Add(new LegendBoxCategoryEntry(lb.SectorCategoryTitle, RectangleRD.Empty, true));
						if (this.m_viewPolar.m_listSectors != null)
						{
							foreach (Sector items2 in this.m_viewPolar.m_listSectors.Where(item => item.m_bShowInLegendBox).OrderBy(item => item.m_ZOrder))
							{
								categories.Add(new LegendBoxCategoryEntry(items2.m_title.m_strTitleText, RectangleRD.Empty, false));
								itemsSeperateFoGridLocations.Add(items2);
							}
						}
						if (layout.HasIntensityGrids) categories.Add(new LegendBoxCategoryEntry(lb.IntensityGridCategoryTitle, RectangleRD.Empty, true));
						if (this.m_viewPolar.m_listIntensityGridSeries != null)
						{
							foreach (IntensityGridSeriesPolar items2 in this.m_viewPolar.m_listIntensityGridSeries.Where(item => item.m_bShowInLegendBox).OrderBy(item => item.m_ZOrder))
							{
								categories.Add(new LegendBoxCategoryEntry(items2.m_title.m_strTitleText, RectangleRD.Empty, false));
								itemsSeperateFoGridLocations.Add(items2);
							}
						}
					}
					else if (lb.m_enumCategorization == PolarLegendBoxCategorization.Axes)
					{
						// One heading per axis with that axis's visible items below it. The
						// visible sectors are then added under every axis, so with two axes each
						// sector is listed twice.
						foreach (AxisPolar items2 in this.m_viewPolar.m_listAxesPolar)
						{
							categories.Add(new LegendBoxCategoryEntry(items2.m_title.m_strTitleText, RectangleRD.Empty, true));
							foreach (Views.ViewRound.RoundItemBase items3 in (from item in this.m_viewPolar.GetItemsOfAxis(items2) where item.m_bShowInLegendBox select item).OrderBy(item => item.m_ZOrder))
							{
								categories.Add(new LegendBoxCategoryEntry(items3.m_title.m_strTitleText, RectangleRD.Empty, false));
								itemsSeperateFoGridLocations.Add(items3);
							}
							if (this.m_viewPolar.m_listSectors != null)
							{
								foreach (Sector items3 in this.m_viewPolar.m_listSectors.Where(item => item.m_bShowInLegendBox).OrderBy(item => item.m_ZOrder))
								{
									categories.Add(new LegendBoxCategoryEntry(items3.m_title.m_strTitleText, RectangleRD.Empty, false));
									itemsSeperateFoGridLocations.Add(items3);
								}
							}
						}
					}
					else
					{
						// With no grouping, round items and sectors are merged into one flat list
						// sorted by ZOrder. OrderBy is stable, so on equal ZOrder the round items
						// stay ahead of the sectors.
						var itemsWithLegendInfo = items.Where(item => item.m_bShowInLegendBox).Select(item => (item.m_ZOrder, item.m_title.m_strTitleText, (object)item));
						IEnumerable<(int, string, object)> sectorsWithLegendInfo = (this.m_viewPolar == null || this.m_viewPolar.m_listSectors == null) ? Enumerable.Empty<(int, string, object)>() : this.m_viewPolar.m_listSectors.Where(item => item.m_bShowInLegendBox).Select(item => (item.m_ZOrder, item.m_title.m_strTitleText, (object)item));
						foreach ((int, string, object) items2 in itemsWithLegendInfo.Concat(sectorsWithLegendInfo).OrderBy(item => item.Item1).ToList())
						{
							categories.Add(new LegendBoxCategoryEntry(items2.Item2, RectangleRD.Empty, false));
							itemsSeperateFoGridLocations.Add(items2.Item3);
						}
					}

					int groupCounter = 0;
					int numItemIntCounter = 0;
					// When either flag is set, cell sizes are nudged by a pixel or two below, in
					// the horizontal and vertical branches each.
					bool isRestrained = this.nswyt || this.m_bTriggerGDIRender;

					// Horizontal layouts fill the grid row by row. The columns loop runs inside
					// the rows loop, so entries 0, 1, 2 go along the first row.
					if (lb.m_layout == LegendBoxLayout.Horizontal || lb.m_layout == LegendBoxLayout.HorizontalRowSpan)
					{
						// Scroll bar positions are read once per pass and passed to every cell, so
						// all cells shift by the same offset. A missing bar counts as zero.
						int currentItemPixelsHorizontalScrollBarOffset = lb.m_horizontalScrollBar != null ? (int)lb.m_horizontalScrollBar.Value : 0;
						int currentItemPixelsVerticalScrollBarOffset = lb.m_verticalScrollBar != null ? (int)lb.m_verticalScrollBar.Value : 0;
						System.Collections.Generic.List<RenderObject> ros = new System.Collections.Generic.List<RenderObject>();
						for (int categoryNumber = 0; categoryNumber < layout.GridRows; categoryNumber++)
						{
							for (int chartLineNumber = 0; chartLineNumber < layout.GridColumns; chartLineNumber++)
							{
								// This break leaves only the inner loop. The outer loop keeps
								// running but stops again at once on each row.
								if (groupCounter >= categories.Count)
									break;
								bool isUnderOneColumn;
								if (categories[groupCounter].IsContainer)
								{
									// HandleContainer reports through isUnderOneColumn whether the
									// item index must advance for this heading.
									HandleContainer(lb, layout.ItemWidth, layout.ItemHeight, chartLineNumber, categoryNumber, layout.TextHeight, layout.TextWidth, currentItemPixelsHorizontalScrollBarOffset, currentItemPixelsVerticalScrollBarOffset, numDistanceBetweenColumnsBase, layout.RowSpacing, lb.CategoryIndent, categories, groupCounter, out isUnderOneColumn, ros);
								}
								else
								{
									isUnderOneColumn = true;
									// Handle Colors and LegendBox Drawing
									ElvaRo.RenderingDefinitions.ColorRD itemTitleColor = lb.ItemTitleColor;
									// numItemIntCounter points at the item matching this
									// non-heading entry. This holds only while the two lists stay
									// in step.
									object k = itemsSeperateFoGridLocations[numItemIntCounter];
									Views.ViewRound.RoundItemBase roundItem = k as Views.ViewRound.RoundItemBase;
									// By default every item uses the box's item title color. With
									// series title colors on, an item takes its own title color
									// instead.
									if (lb.m_bUseSeriesTitlesColors)
									{
										if (k is Views.ViewRound.RoundItemBase item3)
										{
											itemTitleColor = item3.m_title.DrawColor;
										}
										else if (k is Sector sector)
										{
											itemTitleColor = sector.m_title.DrawColor;
										}
									}
									bool useVar = false;
									// A palette sample is drawn only for a line series whose color
									// style is not Solid, or for an intensity grid. In both cases
									// the palette must have at least one step. Everything else
									// gets a marker sample.
									if (k is PointLineSeriesPolar pLSP)
									{
										useVar = pLSP.m_ColorStyle != Constants.LineColorStyle.Solid && pLSP.m_palette != null && 0 < pLSP.m_palette.Steps.Count;
									}
									else
									{
										useVar = k is IntensityGridSeriesPolar && k is Views.ViewRound.RoundItemBase item4 && item4.m_palette != null && 0 < item4.m_palette.Steps.Count;
									}
									// Draw legend box item
									this.ComputeHorizontalCellLayout(lb, layout.ItemWidth, layout.ItemHeight, numDistanceBetweenColumnsBase, currentItemPixelsHorizontalScrollBarOffset, currentItemPixelsVerticalScrollBarOffset, categoryNumber, chartLineNumber, layout.TextWidth, layout.TextHeight, layout.TitleColumnSpacing, layout.CategoryTitleColumnSpacing, false, out int currentItem_SRowWTot, out int currentItem_WRowWTot, out int currentItem_WRowWWoSB, out int currentItem_SRowHWithCB, out int currentItem_SRowHWoSB, out int currentItem_WRowHWithActualItemH, out int currentItem_RowHWithCB, out int currentItem_RowHWoSB, ref layout.MaxItemWidth);
									// Under the restrained flags the row width is widened by 2
									// pixels.
									if (isRestrained)
										currentItem_WRowWTot += 2;
									//now draw the current item's cell contents
									if (useVar)
									{
										// Palette items pass roundItem, the same object cast to
										// RoundItemBase, so this branch uses its visibility,
										// title, palette and units text.
										this.PaintSampleLineStyleIntoCell(currentItem_RowHWithCB, currentItem_RowHWoSB, currentItem_WRowWWoSB, currentItem_SRowHWithCB, roundItem, layout.ColumnSpacing, roundItem.m_bVisible, roundItem.m_bShowInLegendBox, 0d, ElvaRo.RenderingDefinitions.ColorRD.Transparent, SurfaceFillStyle.PalettedByValue, roundItem.m_title, roundItem.m_palette, roundItem.m_strUnitsText, 4, layout.PaletteColumnSpacing, ref layout.MaxItemWidth, ref layout.MaxPaletteValueWidth, ref layout.MaxPaletteBarWidth, categories, ros, lb, true);
									}
									else
									{
										this.PaintSampleMarkerRenderObjectsIntoCell(m_viewPolar.m_legendBox, itemsSeperateFoGridLocations[numItemIntCounter], categories[groupCounter].Text, itemTitleColor, layout.ColumnSpacing, currentItem_WRowWWoSB, currentItem_SRowHWithCB, lb.CheckBoxSize, currentItem_SRowHWoSB, currentItem_WRowHWithActualItemH, lb.RowHeight, lb.RowSpan, currentItem_SRowWTot, currentItem_WRowWTot, lb.m_bShowCheckboxes, ref ros);
									}
								}
								// The item index advances only when isUnderOneColumn is set, which
								// is always true for items and whatever HandleContainer reported
								// for headings. groupCounter advances for every entry.
								if (isUnderOneColumn)
								{
									numItemIntCounter++;
								}
								groupCounter++;
							}
						}
						// The collected objects are rendered only if the box rectangle has a
						// positive width and height. The clip is set to the box for the call and
						// then the previous clip is put back.
						RectangleRD encLB = this.HandleDrawBox(lb, false);
						if (encLB.Height > 0 && encLB.Width > 0)
						{
							RectangleRD cr = this.m_rd.GetClipRectangle();
							this.m_rd.SetClipRectangle(encLB);
							this.m_rd.RenderObjects(ros, false);
							this.m_rd.SetClipRectangle(cr);
						}
					}
					else if (lb.m_layout == LegendBoxLayout.Vertical || lb.m_layout == LegendBoxLayout.VerticalColumnSpan)
					{
						// Vertical layouts fill column by column: rows are the inner loop, so
						// entries 0, 1, 2 go down the first column.
						int currentItemPixelsHorizontalScrollBarOffset = lb.m_horizontalScrollBar != null ? (int)lb.m_horizontalScrollBar.Value : 0; //show appropriate part of horizontal scrollbar - if scrollbar is not present, ignore the following variable
						int currentItemPixelsVerticalScrollBarOffset = lb.m_verticalScrollBar != null ? (int)lb.m_verticalScrollBar.Value : 0; //show appropriate part of vertical scrollbar - if scrollbar is not present, ignore the following variable
						var ros = new System.Collections.Generic.List<RenderObject>();
						for (int chartLineNumber = 0; chartLineNumber < layout.GridColumns; chartLineNumber++)
						{
							for (int categoryNumber = 0; categoryNumber < layout.GridRows; categoryNumber++)
							{
								if (groupCounter >= categories.Count)
									break;
								bool isUnderOneColumn = false;
								if (categories[groupCounter].IsContainer)
								{
									this.HandleContainer(lb, layout.ItemWidth, layout.ItemHeight, chartLineNumber, categoryNumber, layout.TextHeight, layout.TextWidth, currentItemPixelsHorizontalScrollBarOffset, currentItemPixelsVerticalScrollBarOffset, numDistanceBetweenColumnsBase, layout.RowSpacing, lb.CategoryIndent, categories, groupCounter, out isUnderOneColumn, ros);
								}
								else
								{
									isUnderOneColumn = true;
									// Handle Colors and LegendBox Drawing
									ElvaRo.RenderingDefinitions.ColorRD itemTitleColor = lb.ItemTitleColor;
									object k = itemsSeperateFoGridLocations[numItemIntCounter];
									Views.ViewRound.RoundItemBase roundItem = k as Views.ViewRound.RoundItemBase;
									if (lb.m_bUseSeriesTitlesColors)
									{
										if (k is Views.ViewRound.RoundItemBase item3)
										{
											itemTitleColor = item3.m_title.DrawColor;
										}
										else if (k is Sector sector)
										{
											itemTitleColor = sector.m_title.DrawColor;
										}
									}
									bool useVar = false;
									if (k is PointLineSeriesPolar pLSP)
									{
										useVar = pLSP.m_ColorStyle != Constants.LineColorStyle.Solid && pLSP.m_palette != null && 0 < pLSP.m_palette.Steps.Count;
									}
									else
									{
										useVar = k is IntensityGridSeriesPolar && k is Views.ViewRound.RoundItemBase item4 && item4.m_palette != null && 0 < item4.m_palette.Steps.Count;
									}
									// Draw legend box item
									this.ComputeVerticalCellLayout(lb, layout.ItemWidth, layout.ItemHeight, numDistanceBetweenColumnsBase, currentItemPixelsHorizontalScrollBarOffset, currentItemPixelsVerticalScrollBarOffset, categoryNumber, chartLineNumber, layout.TextWidth, layout.TextHeight, layout.TitleColumnSpacing, layout.CategoryTitleColumnSpacing, layout.ReverseFlow, out int currentItem_SRowWTot, out int currentItem_WRowWTot, out int currentItem_WRowWWoSB, out int currentItem_SRowHWithCB, out int currentItem_SRowHWoSB, out int currentItem_WRowHWithActualItemH, out int currentItem_RowHWithCB, out int currentItem_RowHWoSB, ref layout.MaxItemWidth);
									// Under the restrained flags both heights shrink by 1 pixel
									// and the row width grows by 1.
									if (isRestrained)
									{
										currentItem_WRowHWithActualItemH--;
										currentItem_SRowHWithCB--;
										currentItem_WRowWTot++;
									}
									//now draw the current item's cell contents
									if (useVar)
									{
										PaintSampleLineStyleIntoVerticalCell(currentItem_RowHWithCB, currentItem_RowHWoSB, roundItem, layout.ColumnSpacing, layout.DataLineSpacing, false, currentItem_WRowWWoSB, currentItem_SRowHWithCB, roundItem.m_bVisible, roundItem.m_bShowInLegendBox, 0d, ElvaRo.RenderingDefinitions.ColorRD.Transparent, SurfaceFillStyle.PalettedByValue, roundItem.m_title, roundItem.m_palette, roundItem.m_strUnitsText, 4, layout.PaletteColumnSpacing, ref layout.MaxItemWidth, ref layout.MaxPaletteValueWidth, ref layout.MaxPaletteBarWidth, categories, ros, lb);
									}
									else
									{
										PaintSampleMarkerRenderObjectsIntoCell(m_viewPolar.m_legendBox, itemsSeperateFoGridLocations[numItemIntCounter], categories[groupCounter].Text, itemTitleColor, layout.ColumnSpacing, currentItem_WRowWWoSB, currentItem_SRowHWithCB, lb.CheckBoxSize, currentItem_SRowHWoSB, currentItem_WRowHWithActualItemH, lb.RowHeight, lb.RowSpan, currentItem_SRowWTot, currentItem_WRowWTot, lb.m_bShowCheckboxes, ref ros);
									}
								}
								if (isUnderOneColumn)
								{
									numItemIntCounter++;
								}
								groupCounter++;
							}
						}
						RectangleRD encLB = this.HandleDrawBox(lb, false);
						if (encLB.Height > 0 && encLB.Width > 0)
						{
							RectangleRD cr = this.m_rd.GetClipRectangle();
							this.m_rd.SetClipRectangle(encLB);
							this.m_rd.RenderObjects(ros, false);
							this.m_rd.SetClipRectangle(cr);
						}
					}
				}
				// The clip is cleared after every visible legend pass, whether or not any objects
				// were rendered.
				this.m_rd.SetClipRectangle(RectangleRD.Empty);
			}
		}

		/// <summary>
		/// Draws only while the view's current mouse action is Zooming. Fills are drawn before
		/// borders, so the borders lie on top.
		/// </summary>
		private void HandleZoomingRectangleFireUpNoRender(ElvaRo.WinForms.Charting.Views.ViewRound.ViewRoundBase v)
		{
			if (v.CurrentMouseAction == ElvaRo.WinForms.Charting.Views.View2D.MouseActionState.Zooming)
			{
				ZoomPanOptionsRound ZP = v.GetZoomPanOptions();
				if (v.ZoomRectangle != RectangleRD.Empty)
				{
					if (ZP.m_zoomRectFill.m_enumStyle != Constants.FillStyle.NoFill)
					{
						this.RenderFillNoRender(v.ZoomRectangle, ZP.m_zoomRectFill, false, RectangleRD.Empty);
					}

					// The border is drawn even when the fill style is NoFill.
					this.m_rd.DrawItem(v.ZoomRectangleBorder);
				}

				// The zoom-out rectangle is shown only when a right-to-left zoom action is
				// configured and that rectangle is not empty. In that case both borders are drawn
				// again.
				if (ZP.m_rightToLeftZoomAction != Constants.RightToLeftZoomAction.Nothing && v.ZoomOutRectangle != RectangleRD.Empty)
				{
					if (ZP.m_zoomOutRectFill.m_enumStyle != Constants.FillStyle.NoFill)
					{
						this.RenderFillNoRender(v.ZoomOutRectangle, ZP.m_zoomOutRectFill, false, RectangleRD.Empty);
					}

					this.m_rd.DrawItem(v.ZoomRectangleBorder);
					this.m_rd.DrawItem(v.ZoomOutRectangleBorder);
				}
			}
		}

		/// <summary>
		/// Fills the circular plot area of a round view, and returns at once when it has no fill or
		/// the fill is NoFill.
		/// </summary>
		private void HandleGraphOverlay2DNoRender(ElvaRo.WinForms.Charting.Views.ViewRound.ViewRoundBase v)
		{
			if (v.m_fillGraph == null || v.m_fillGraph.m_enumStyle == Constants.FillStyle.NoFill)
				return;

			PointFloat p = v.GraphCenter;
			float dia = v.GraphDiameter;
			// Tests the graph circle against the rectangle from the origin to (nswvj, nswvi). The
			// circle-element path below is used only when the circle does not cross those edges.
			bool isFullyInside = !MathRoutines.CircleCrossesPolygon(new ElvaRo.RenderingDefinitions.PointFloat[] { new ElvaRo.RenderingDefinitions.PointFloat(0, 0), new ElvaRo.RenderingDefinitions.PointFloat(this.nswvj, 0), new ElvaRo.RenderingDefinitions.PointFloat(this.nswvj, this.nswvi), new ElvaRo.RenderingDefinitions.PointFloat(0, this.nswvi) }, p, (dia / 2));

			if (isFullyInside)
				RenderCircle(new PointFloat(p.X, p.Y), dia / 2, 0, 2 * Math.PI);
			// The fill rectangle is the circle's bounding square. For example, center (100, 80)
			// with diameter 60 gives x 70, y 50, width 60, height 60.
			RectangleRD rect = new RectangleRD(p.X - dia / 2, p.Y - dia / 2, dia, dia);
			RenderFillNoRender(rect, v.m_fillGraph, false, v.GraphClipRectangle);
			if (isFullyInside)
				this.m_rd.CallEndElement();
		}

		/// <summary>
		/// Places an axis title along a radial direction from vecOrigin, turns it upright, adds its
		/// shadow objects and then the title to ros, and returns the title object.
		/// </summary>
		private RenderObject HandleTitleNoRender(ElvaRo.WinForms.Charting.Views.ViewRound.ViewRoundBase v, AxisRoundBase a, RoundAxisTitle t, PointFloat vecOrigin, double contentRadius, double angleForRadialTitleLayoutRadians, double titleOffsetPercentage, ref System.Collections.Generic.List<RenderObject> ros)
		{
			TextAlignment halig = TextAlignment.Center;
			TextAlignment valig = TextAlignment.Center;
			float x = vecOrigin.X, y = vecOrigin.Y;
			int intrusion = 0;
			// Top moves the title up by its distance from the axis and Bottom moves it down. Any
			// other alignment leaves y unchanged. intrusion is always 0 here.
			switch (t.m_enumVertAlign)
			{
				default:
					break;
				case AlignmentVertical.Top:
					y -= intrusion + t.m_iDistanceFromAxis;
					break;
				case AlignmentVertical.Bottom:
					y += intrusion + t.m_iDistanceFromAxis;
					break;
			}
			// The title starts titleOffsetPercentage of half the radius out from the origin, and
			// its own percentage offset applies to the rest of that half radius. For example,
			// radius 400 with offset 50 gives 50*400/200 = 100, leaving 200 - 100 = 100. A radial
			// percentage of 20 plus 5 pixels then gives 20 + 5 = 25, so x grows by 125.
			int contentRadialDimension = (int)(titleOffsetPercentage * contentRadius / 200);
			int radialDiameterRemainingToAxisTitle = (int)((contentRadius / 2) - contentRadialDimension);
			int axisTitleRadialOffsetInPixels = ((t.m_iRadialOffsetPercentage * radialDiameterRemainingToAxisTitle) / 100) + t.m_iRadialOffsetPixels;
			x += contentRadialDimension + axisTitleRadialOffsetInPixels;
			double globalAngle = angleForRadialTitleLayoutRadians;
			PointFloat axisTitlePositionDouble = new PointFloat(x, y);
			// The point is laid out along +x first and then rotated about vecOrigin by the layout
			// angle in radians.
			AxisRoundBase.RotatePoint(vecOrigin, ref axisTitlePositionDouble, globalAngle);
			globalAngle = MathRoutines.RadiansAsDegrees(globalAngle);
			// On a reversed axis the title's own angle is subtracted instead of added.
			if (a.m_bReversed)
			{
				globalAngle -= t.m_dAngle;
			}
			else
			{
				globalAngle += t.m_dAngle;
			}
			//we ensure that that all text is drawn right-side up
			globalAngle = (globalAngle + 1800) % 360;
			if (globalAngle > 90 && globalAngle < 270) globalAngle = (globalAngle + 180) % 360;
			// The position is truncated to whole pixels before drawing.
			x = (int)axisTitlePositionDouble.X;
			y = (int)axisTitlePositionDouble.Y;
			PointFloat nP = new PointFloat(x, y);
			// A custom title position replaces the computed point, but the computed rotation is
			// still used.
			if (t.HasCustomPosition)
				nP = a.GetCustomTitlePosition(t);
			RenderObject b = new RenderObject(t, t, t.m_strTitleText, nP, t.DrawFont, t.DrawColor, halig, valig, globalAngle, ref t.RenderCache);
			// Highlight is applied only when this title is the view's highlighted object and its
			// highlight mode is not NoHighlight.
			if (v.MouseInteraction.HighlightedObject == (object)t && t.m_mouseHighlight != Constants.HighlightOnMouseOver.NoHighlight)
				b.Highlight = GetMouseHighlight(t);
			// Shadow objects are added before the title itself, so they come first in the list the
			// renderer receives.
			ros.AddRange(t.m_shadow.CreateShadowObjects(b));
			ros.Add(b);
			return b;
		}
	}
}
