/*
 * Computes where a band sits vertically on screen from its assigned Y axis and the view's graph
 * segment layout. The file also holds a struct that maps a Direct3D data type and a 3D flag to a
 * DirectX version and a renderer device type. It adds a plain holder of render preparation
 * settings and an event-args class that carries a color theme.
 */
using System;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Drawing.Text;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows.Forms;


using ElvaRo.WinForms.Charting.Annotations;
using ElvaRo.WinForms.Charting.Annotations.Js3D;
using ElvaRo.WinForms.Charting.Axes;
using ElvaRo.WinForms.Charting.Maps;
using ElvaRo.WinForms.Charting.SeriesPolar;
using ElvaRo.WinForms.Charting.SeriesXY;
using ElvaRo.WinForms.Charting.Views.ViewPolar;
using ElvaRo.WinForms.Charting.Views.ViewRound;
using ElvaRo.WinForms.Charting.Views.ViewXY;
using ElvaRo.WinForms.Charting.Resources.Licensing;

namespace ElvaRo.WinForms.Charting
{
    #region LanneRen class

    public sealed partial class LanneRen : UserControl, IChartNode, IChartNodeInt, IDisposable
    {
        #region ViewXY
		/// <summary>
		/// Writes yTop and height only when segment info exists and the segment index is valid for
		/// both the tops and bottoms arrays. Otherwise the caller's values stay unchanged.
		/// </summary>
		private void GetBandScreenYPositions(Band band, ref float yTop, ref float height)
		{
			int yAxisIndex = 0;
			// An assigned index that is negative or past the end falls back to Y axis 0.
			if (band.m_iAssignYAxisIndex >= 0 && band.m_iAssignYAxisIndex < m_viewXY.YAxes.Count)
			{
				yAxisIndex = band.m_iAssignYAxisIndex;
			}

			AxisY yAxis = m_viewXY.YAxes[yAxisIndex];
			int iSegmentArrayIndex = -1;
			// Stacked layout has one segment per axis, so the axis index is the segment index.
			// Segmented layout reads the axis's own SegmentIndex. Any other layout leaves -1,
			// which skips the write below.
			if (m_viewXY.AxisLayout.YAxesLayout == YAxesLayout.Stacked)
			{
				iSegmentArrayIndex = yAxisIndex;
			}
			else if (m_viewXY.AxisLayout.YAxesLayout == YAxesLayout.Segmented)
			{
				iSegmentArrayIndex = yAxis.SegmentIndex;
			}

			GraphSegmentInfo gsi = m_viewXY.GetGraphSegmentInfo();
			if (gsi != null && gsi.SegmentTops != null)
			{
				if (iSegmentArrayIndex >= 0 && iSegmentArrayIndex < gsi.SegmentTops.Length)
				{
					if (gsi.SegmentBottoms != null)
					{
						if (iSegmentArrayIndex < gsi.SegmentBottoms.Length)
						{
							float top = gsi.SegmentTops[iSegmentArrayIndex];
							float bottom = gsi.SegmentBottoms[iSegmentArrayIndex];

							yTop = top;
							// For example, a top of 40 and a bottom of 160 give a height of 120.
							// If the bottom lies above the top, the height is clamped to 0 rather
							// than going negative.
							height = bottom - top;
							if (height < 0)
							{
								height = 0;
							}
						}
					}
				}
			}
		}
		private struct RadialDataType
        {
            public AdvDataType m_advDataType;
            public bool b3D;
            /// <summary>
            /// Only Direct3D9 and Direct3D11 map to a version (9 or 11). Any other value throws.
            /// </summary>
            public int DirectXVersion
            {
                get
                {
                    switch (m_advDataType)
                    {
                        case AdvDataType.Direct3D9:
                            return 9;
                        case AdvDataType.Direct3D11:
                            return 11;
                        default:
                            throw new NotImplementedException("");
                    }
                }
            }
            /// <summary>
            /// For the chosen Direct3D version, b3D picks the hardware-only device and false picks
            /// the software-only one. Other data types throw.
            /// </summary>
            public RendererDeviceType GetDeviceType()
            {
                switch (m_advDataType)
                {
                    case AdvDataType.Direct3D9:
                        if (b3D)
                            return RendererDeviceType.HardwareOnlyD9;
                        else
                            return RendererDeviceType.SoftwareOnlyD9;
                    case AdvDataType.Direct3D11:
                        if (b3D)
                            return RendererDeviceType.HardwareOnlyD11;
                        else
                            return RendererDeviceType.SoftwareOnlyD11;
                    default:
                        throw new NotImplementedException("");
                }
            }
        }
        /// <summary>
        /// Holds settings captured while preparing a render. It has fields only and no logic.
        /// </summary>
        private class PreparedResource
        {
            public Map.RenderingOptimization m_optimization;
            public int m_iMaxTriBufSize;
            public int m_iMaxOptMemBufSize;
            public Padding m_chartPadding;
            public ChartUpdateTypes m_updateTypes;
            public bool m_bWasImage;
            public bool m_bHasAnySeries;
            public bool m_bPersistent;
            public string m_with3DConnectionMessages;
            public BitmapAntialiasOptions BitmapAntialiasing;
        }
        #endregion

        #region ColorThemeChangedEvent
        /// <summary>
        /// Theme is set by the constructor and stays writable afterwards through its public setter.
        /// </summary>
        public class ColorThemeChangedEvent : EventArgs
        {
            public ColorThemeChangedEvent(ColorTheme theme)
            {
                Theme = theme;
            }
            ColorTheme m_theme;
            public ColorTheme Theme
            {
                get
                {
                    return m_theme;
                }
                set
                {
                    m_theme = value;
                }
            }
        }
        #endregion
    }
    #endregion
}
