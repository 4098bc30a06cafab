/*
 * Draws one legend box of the XY view. It positions the box, draws its frame, and builds two
 * parallel lists: display items, which include Y-axis title entries, and the source objects behind
 * the non-title items. It then walks a grid of cells, turning each item into qeiqy render items
 * that are drawn inside the area from gqvrh and disposed afterwards. Row-major order is used for
 * VerticalColumns and HorizontalRowSpan layouts, and column-major order for every other layout.
 * gqvuj draws a filled, bordered rectangle with an optional shadow. It widens m_viewXY.uydld only
 * while drawing and finishes by passing the bare rectangle to nsxec.hrvjn.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using ElvaRo.RenderingDefinitions;

using ElvaRo.WinForms.Charting.Views.ViewXY;
using ElvaRo.WinForms.Charting.SeriesXY;
using ElvaRo.WinForms.Charting.Axes;

namespace ElvaRo.WinForms.Charting
{
	public sealed partial class LanneRen : System.Windows.Forms.UserControl, IChartNode, IChartNodeInt, IDisposable
	{
		#region private

		/// <summary>
		/// Draws legend box from XY view.
		/// </summary>
		/// <param name="legendBoxIndex">Legend box index.</param>
		private void gqvui(int legendBoxIndex)
		{
			LegendBoxXY legendBox = m_viewXY.m_listLegendBoxes[legendBoxIndex];
			// The scaled check-box size is stored before the visibility test, so uydhj is updated
			// even for a hidden box.
			legendBox.uydhj = (int)(legendBox.m_iLegendBoxCheckBoxSizeBase * nswyn);
			if (!legendBox.m_bVisible)
			{
				return;
			}
			// gqvau runs before any uydja field is read below.
			gqvau(legendBox);
			int boxX = legendBox.uydja.ckinl;
			int boxY = legendBox.uydja.ckinm;
			// m_offset is added only when uydex is false and an offset object exists.
			if (!legendBox.uydex && legendBox.m_offset != null)
			{
				boxX += legendBox.m_offset.X;
				boxY += legendBox.m_offset.Y;
			}
			int margin = legendBox.m_iBorderWidth + legendBox.uydja.ckinp;
			gqvbx(legendBox, boxX, boxY, legendBox.uydja.ckinn, legendBox.uydja.ckino, margin, true);
			// Items are built only when the box has at least one entry in ckiop or ckioq.
			if (legendBox.uydja.ckiop != null && legendBox.uydja.ckiop.Count > 0 || legendBox.uydja.ckioq != null && legendBox.uydja.ckioq.Count > 0)
			{
				bool noVisibleSeries = true;
				// noVisibleSeries stays true unless ckiop holds a non-intensity series shown in
				// this box. Only the column-major path passes it on, to gqvay.
				if (legendBox.uydja.ckiop != null && (from series
					in legendBox.uydja.ckiop
					where !(series is IntensitySeriesBase) && series.m_bShowInLegendBox && series.m_iLegendBoxIndex == legendBoxIndex
					select series).Any())
				{
					noVisibleSeries = false;
				}
				// Each non-title entry in items gets a matching entry in sources. Title entries
				// have no source, so the two lists line up only once titles are skipped.
				List<qeivv> items = new List<qeivv>();
				List<object> sources = new List<object>();
				string text = "";
				if (legendBox.m_enumCategorization == LegendBoxCategorization.SeriesType)
				{
					gqvrf(ref legendBox.uydja, items, sources, legendBoxIndex);
				}
				else
				{
					if (legendBox.m_enumCategorization == LegendBoxCategorization.YAxes)
					{
						if (m_viewXY.m_listYAxes != null)
						{
							// The view's z-index flag is cleared while the axes are walked and
							// restored once they have all been processed.
							var applyZIndex = m_viewXY.m_bApplyZIndex;
							m_viewXY.m_bApplyZIndex = false;

							int yAxisIndex = 0;
							foreach (AxisY axis in m_viewXY.m_listYAxes)
							{
								// This adds at most one title per axis, and only when some series
								// in this box is assigned to that axis's position. For example,
								// axis 1 gets a title only if a series has m_iAssignYAxisIndex
								// equal to 1.
								foreach (var series in
									legendBox.uydja.ckiop
										.Where(s => s.m_iLegendBoxIndex == legendBoxIndex)
										.OrderBy(s => s.m_iLegendBoxSerieIndex))
								{
									if (series.m_iLegendBoxIndex == legendBoxIndex && yAxisIndex == series.m_iAssignYAxisIndex)
									{
										items.Add(new qeivv(axis.m_title.m_strTitleText, RectangleRD.Empty, true));
										break;
									}
								}
								foreach (var series in m_viewXY.GetSeriesOfAxisY(axis).Where(s => s.m_iLegendBoxIndex == legendBoxIndex).OrderBy(s => s.m_iLegendBoxSerieIndex))
								{
									// Only series whose wjrpo returns true get an item, using the
									// text it returns.
									if (series.wjrpo(out text))
									{
										items.Add(new qeivv(text, RectangleRD.Empty, false));
										sources.Add(series);
									}
								}
								++yAxisIndex;
							}

							m_viewXY.m_bApplyZIndex = applyZIndex;
						}

						// Persistent intensity layers flagged to show text are appended after
						// every axis group, each with its layer as source.
						foreach (var layerBase in m_viewXY.uydlf)
						{
							if (layerBase is PersistentSeriesRenderingIntensityLayer)
							{
								var layer = layerBase as PersistentSeriesRenderingIntensityLayer;
								if (layer.m_bShowTextInLegendBox)
								{
									items.Add(new qeivv(layer.m_titleItem.m_strTitleText, RectangleRD.Empty, false));
									sources.Add(layerBase);
								}
							}
						}
					}
					else
					{
						// Every ckiop series is taken in m_iLegendBoxSerieIndex order, with no
						// filter on legend box index or axis.
						foreach (SeriesBaseXY series in legendBox.uydja.ckiop.OrderBy(s => s.m_iLegendBoxSerieIndex))
						{
							if (series.wjrpo(out text))
							{
								items.Add(new qeivv(text, RectangleRD.Empty, false));
								sources.Add(series);
							}
						}

						foreach (var layerBase in m_viewXY.uydlf)
						{
							if (layerBase is PersistentSeriesRenderingIntensityLayer)
							{
								var layer = layerBase as PersistentSeriesRenderingIntensityLayer;
								if (layer.m_bShowTextInLegendBox)
								{
									items.Add(new qeivv(layer.m_titleItem.m_strTitleText, RectangleRD.Empty, false));
									sources.Add(layerBase);
								}
							}
						}
					}
				}
				int itemIndex = 0;
				int sourceIndex = 0;
				bool advance;
				bool hasIntensity = legendBox.uydja.ckioq != null && legendBox.uydja.ckioq.Count > 0;
				bool showIntensityScale = hasIntensity && legendBox.m_legendBoxIntensityScale.m_bVisible;
				// In this path cells fill row by row. With 2 rows, 3 columns and 5 items, the
				// order is (0,0),(0,1),(0,2),(1,0),(1,1).
				if (legendBox.m_layout == LegendBoxLayout.VerticalColumns || legendBox.m_layout == LegendBoxLayout.HorizontalRowSpan)
				{
					int scrollX = (legendBox.m_horizontalScrollBar != null) ? (int)legendBox.m_horizontalScrollBar.Value : 0;
					int scrollY = (legendBox.m_verticalScrollBar != null) ? (int)legendBox.m_verticalScrollBar.Value : 0;
					List<qeiqy> renderItems = new List<qeiqy>();
					for (int row = 0; row < legendBox.uydja.ckinq; row++)
					{
						for (int column = 0; column < legendBox.uydja.ckins; column++)
						{
							// This break leaves only the column loop; each later row then breaks
							// at once. A trailing title is not drawn once sources run out.
							if (itemIndex >= items.Count || sourceIndex >= sources.Count)
							{
								break;
							}
							if (items[itemIndex].furel)
							{
								// gqvbk reports through advance whether the source index should
								// move for this cell.
								gqvbk(legendBox, boxX, boxY, column, row, legendBox.uydja.ckint, legendBox.uydja.ckinr, scrollX, scrollY, margin, legendBox.uydja.ckiog, legendBox.uydiz, items, itemIndex, out advance, renderItems);
							}
							else
							{
								advance = true;
								object source = sources[sourceIndex];
								// By default the box colour uydgp is used. With
								// m_bUseSeriesTitlesColors, a series uses yseos() and a layer uses
								// its title item's uyddq.
								var color = legendBox.uydgp;
								if (legendBox.m_bUseSeriesTitlesColors)
								{
									if (source is SeriesBaseXY)
									{
										color = (source as SeriesBaseXY).yseos();
									}
									else if (source is PersistentSeriesRenderingIntensityLayer)
									{
										color = (source as PersistentSeriesRenderingIntensityLayer).m_titleItem.uyddq;
									}
								}
								gqvax(legendBox, boxX, boxY, margin, scrollX, scrollY, row, column, legendBox.uydja.ckinr, legendBox.uydja.ckint, legendBox.uydja.ckinu, showIntensityScale, hasIntensity, out int textX, out int textY, out int markerX, out int markerY, out int checkBoxX, out int checkBoxY, out int scaleX, out int scaleY, ref legendBox.uydja.ckiok);

								// Grid and mesh intensity series are drawn with their own
								// visibility, contour width and palette. Layers are drawn with
								// fixed values: visible, zero width, white and PalettedByY.
								if (source is IntensityGridSeries || source is IntensityMeshSeries)
								{
									var intensitySeries = source as IntensitySeriesBase;
									gqvba(scaleX, scaleY, markerX, markerY, intensitySeries, legendBox.uydja.ckioh, intensitySeries.m_bVisible, intensitySeries.m_bShowInLegendBox, intensitySeries.m_contourLineStyle.m_dWidth, intensitySeries.uydzm, IntensityMeshSeries.xcmrq(intensitySeries), intensitySeries.m_title, intensitySeries.m_palette, intensitySeries.m_strUnitsText, 4, legendBox.uydja.ckinv, ref legendBox.uydja.ckiok, ref legendBox.uydja.ckiol, ref legendBox.uydja.ckiom, items, renderItems, legendBox, false);
								}
								else
								{
									if (source is PersistentSeriesRenderingIntensityLayer)
									{
										var layer = source as PersistentSeriesRenderingIntensityLayer;
										gqvba(scaleX, scaleY, markerX, markerY, layer, legendBox.uydja.ckioh, true, layer.m_bShowTextInLegendBox, 0, ColorRD.White, SurfaceFillStyle.PalettedByY, layer.m_titleItem.uydth, layer.m_palette, layer.m_strUnitsText, 4, legendBox.uydja.ckinv, ref legendBox.uydja.ckiok, ref legendBox.uydja.ckiol, ref legendBox.uydja.ckiom, items, renderItems, legendBox, false);
									}
									else
									{
										gqvve(legendBox, source as SeriesBaseXY, items[itemIndex].furej, color, legendBox.uydja.ckioh, markerX, markerY, legendBox.uydhj, checkBoxX, checkBoxY, legendBox.uydgu, legendBox.uydgv, textX, textY, legendBox.uydja.ckinr, legendBox.m_bShowCheckboxes, ref renderItems);
									}
								}
							}
							if (advance)
							{
								sourceIndex++;
							}
							itemIndex++;
						}
					}
					// The clip value returned by hrvjm is saved and handed back to hrvjn after
					// hrvjj, so nsxec ends as it started. Nothing is drawn when the area has zero
					// width or height.
					RectangleRD legendArea = gqvrh(legendBox, true);
					if (legendArea.Height > 0f && legendArea.Width > 0f)
					{
						RectangleRD previousClip = nsxec.hrvjm();
						nsxec.hrvjn(legendArea);
						nsxec.hrvjj(renderItems);
						nsxec.hrvjn(previousClip);
					}
					// Render items are disposed whether or not they were drawn. The return skips
					// the column-major path below.
					renderItems.DisposeAllAndClear();
					return;
				}
				int horizontalScroll = (legendBox.m_horizontalScrollBar != null) ? (int)legendBox.m_horizontalScrollBar.Value : 0;
				int verticalScroll = (legendBox.m_verticalScrollBar != null) ? (int)legendBox.m_verticalScrollBar.Value : 0;
				List<qeiqy> labelItems = new List<qeiqy>();
				// Other layouts fill column by column. With 2 rows and 3 columns, the order is
				// (0,0),(1,0),(0,1),(1,1),(0,2).
				for (int column = 0; column < legendBox.uydja.ckins; column++)
				{
					for (int row = 0; row < legendBox.uydja.ckinq; row++)
					{
						if (itemIndex >= items.Count || sourceIndex >= sources.Count)
						{
							break;
						}
						// A title item, even one with an empty text, consumes a cell but no
						// source.
						if (items[itemIndex].furel)
						{
							advance = false;
							string title = "";
							if (items[itemIndex].furej != null)
							{
								title = items[itemIndex].furej ?? "";
							}
							// ckint is the column step and ckinr the row step. For example, boxX
							// 10, margin 3, column 2, ckint 80 and no scroll give titleX 173.
							int titleX = boxX + margin + (column * legendBox.uydja.ckint) - horizontalScroll;
							int titleY = boxY + margin + (row * legendBox.uydja.ckinr) - verticalScroll + 1;
							RectangleRD titleSize = nswzi(title, legendBox.uydja.ckiog);
							RectangleRD titleRect = new RectangleRD(titleX, titleY, titleSize.Width, titleSize.Height);
							// A title item is created only when gqvrg returns true. If gqvrg
							// narrowed the rectangle below the measured width, gqvre gets the text
							// and rectangle by reference, together with nswzi as its measuring
							// delegate.
							if (gqvrg(legendBox, ref titleRect, false))
							{
								if (titleRect.Width < titleSize.Width)
								{
									gqvre(ref title, legendBox.uydja.ckiog, new phbbq(nswzi.Invoke), ref titleRect, titleX);
								}
								qeiqy titleItem = new qeiqy(legendBox, null, title, new PointFloat(titleX, titleY), legendBox.uydja.ckiog, legendBox.uydiz, qeipo.hnwmh, qeipo.hnwmh, 0, ref items[itemIndex].furek);
								// ouwjm keeps the full measured size, not the possibly narrowed
								// rectangle.
								titleItem.ouwjm = titleSize;
								labelItems.Add(titleItem);
							}
						}
						else
						{
							object source = sources[sourceIndex];
							advance = true;
							var color = legendBox.uydgp;
							// Here only SeriesBaseXY sources take their own colour; layers keep
							// uydgp.
							if (legendBox.m_bUseSeriesTitlesColors)
							{
								var series = source as SeriesBaseXY;
								if (series != null)
								{
									color = series.yseos();
								}
							}
							// gqvay gets noVisibleSeries where the row-major path passes
							// hasIntensity to gqvax.
							gqvay(legendBox, boxX, boxY, margin, horizontalScroll, verticalScroll, row, column, legendBox.uydja.ckinr, legendBox.uydja.ckint, legendBox.uydja.ckinu, showIntensityScale, noVisibleSeries, out int textX, out int textY, out int markerX, out int markerY, out int checkBoxX, out int checkBoxY, out int scaleX, out int scaleY, ref legendBox.uydja.ckiok);
							// This adds one pixel to the text position, like the +1 applied to
							// title rows above.
							textY++;
							if (source is IntensityGridSeries || source is IntensityMeshSeries)
							{
								var intensitySeries = source as IntensitySeriesBase;
								// gqvus also takes ckinx and a false flag that gqvba does not
								// receive.
								gqvus(scaleX, scaleY, intensitySeries, legendBox.uydja.ckioh, legendBox.uydja.ckinx, false, markerX, markerY, intensitySeries.m_bVisible, intensitySeries.m_bShowInLegendBox, intensitySeries.m_contourLineStyle.m_dWidth, intensitySeries.uydzm, IntensityMeshSeries.xcmrq(intensitySeries), intensitySeries.m_title, intensitySeries.m_palette, intensitySeries.m_strUnitsText, 4, legendBox.uydja.ckinv, ref legendBox.uydja.ckiok, ref legendBox.uydja.ckiol, ref legendBox.uydja.ckiom, items, labelItems, legendBox);
							}
							else
							{
								if (source is PersistentSeriesRenderingIntensityLayer)
								{
									var layer = source as PersistentSeriesRenderingIntensityLayer;
									gqvus(scaleX, scaleY, layer, legendBox.uydja.ckioh, legendBox.uydja.ckinx, false, markerX, markerY, true, layer.m_bShowTextInLegendBox, 0, ColorRD.White, SurfaceFillStyle.PalettedByY, layer.m_titleItem.uydth, layer.m_palette, layer.m_strUnitsText, 4, legendBox.uydja.ckinv, ref legendBox.uydja.ckiok, ref legendBox.uydja.ckiol, ref legendBox.uydja.ckiom, items, labelItems, legendBox);
								}
								else
								{
									gqvve(legendBox, source as SeriesBaseXY, items[itemIndex].furej, color, legendBox.uydja.ckioh, markerX, markerY, legendBox.uydhj, checkBoxX, checkBoxY, legendBox.uydgu, legendBox.uydgv, textX, textY, legendBox.uydja.ckinr, legendBox.m_bShowCheckboxes, ref labelItems);
								}
							}
						}
						if (advance)
						{
							sourceIndex++;
						}
						itemIndex++;
					}
				}
				RectangleRD area = gqvrh(legendBox, true);
				if (area.Height > 0f && area.Width > 0f)
				{
					RectangleRD previousClip = nsxec.hrvjm();
					nsxec.hrvjn(area);
					nsxec.hrvjj(labelItems);
					nsxec.hrvjn(previousClip);
				}
				labelItems.DisposeAllAndClear();
			}
		}

		/// <summary>
		/// Draws a filled, bordered rectangle with optional shadow and sets it as the clip area.
		/// </summary>
		/// <param name="x">X coordinate.</param>
		/// <param name="y">Y coordinate.</param>
		/// <param name="width">Width.</param>
		/// <param name="height">Height.</param>
		/// <param name="margin">Border extra width.</param>
		/// <param name="rect">Resulting rectangle.</param>
		/// <param name="shadow">Shadow attributes.</param>
		/// <param name="borderWidth">Border width.</param>
		/// <param name="borderColor">Border color.</param>
		/// <param name="fill">Fill attributes.</param>
		internal void gqvuj(int x, int y, int width, int height, int margin, ref RectangleRD rect, Shadow shadow, int borderWidth, ColorRD borderColor, Fill fill)
		{
			// The view's uydld is copied, truncated to whole numbers, and restored after drawing.
			var savedRect = new RectangleRD((int)m_viewXY.uydld.X, (int)m_viewXY.uydld.Y, (int)m_viewXY.uydld.Width, (int)m_viewXY.uydld.Height);
			int totalWidth = width + (margin * 2);
			int totalHeight = height + (margin * 2);
			int left = x;
			int top = y;
			if (shadow.m_bVisible)
			{
				// A shadow grows the area by the absolute offset and moves its origin only for
				// negative offsets. For x 100, y 50, width 200, height 80, margin 2 and offset
				// (-4,3), uydld becomes (94,48,208,87).
				totalWidth += Math.Abs(shadow.m_offset.m_iX);
				totalHeight += Math.Abs(shadow.m_offset.m_iY);
				if (shadow.m_offset.m_iX < 0)
				{
					left += shadow.m_offset.m_iX;
				}
				if (shadow.m_offset.m_iY < 0)
				{
					top += shadow.m_offset.m_iY;
				}
			}
			m_viewXY.uydld = new RectangleRD(left - margin, top - margin, totalWidth, totalHeight);
			if (shadow.m_bVisible)
			{
				// A temporary solid fill in the shadow colour is drawn before the main rectangle,
				// so the rectangle covers it, and is disposed right after use.
				var shadowFill =
					new Fill((IChartNode)null) { uyddq = shadow.uyddq, m_enumStyle = RectFillStyle.ColorOnly, m_enumGradientFillType = GradientFill.Solid };
				gqvuf(new RectangleRD(x + shadow.m_offset.m_iX, y + shadow.m_offset.m_iY, width, height), shadowFill, true);
				shadowFill.Dispose();
			}
			var pixelOffset = new PointFloat(0.5f, 0.5f);
			var rectangle = new RectangleRD(x, y, width, height);
			gqvtz(rectangle, pixelOffset, fill, true, RectangleRD.Empty, 0, BorderType.Inner, borderWidth, borderColor, borderColor);
			m_viewXY.uydld = savedRect;
			// The returned rectangle excludes the margin and the shadow.
			rect = new RectangleRD(x, y, width, height);
			nsxec.hrvjn(rect);
		}
		#endregion private

	}
}
