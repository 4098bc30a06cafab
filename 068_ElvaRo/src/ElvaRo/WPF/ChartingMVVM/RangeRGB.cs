/*
 * Colour range between two PointRGB bounds, each channel defaulting from 0.0 to 1.0; otherwise
 * PointRGBRange takes the given bounds and owner.
 */
using System;

namespace ElvaRo.WPF.ChartingMVVM
{
	[Serializable]
	public class RangeRGB : PointRGBRange
	{
		public RangeRGB() : base()
		{
			m_min = new PointRGB(0.0, 0.0, 0.0);
			m_max = new PointRGB(1.0, 1.0, 1.0);
			leyuj();
		}

		public RangeRGB(IChartNode owner, PointRGB min, PointRGB max) : base(owner, min, max)
		{
		}

		/// <summary>
		/// Passes a null owner.
		/// </summary>
		public RangeRGB(PointRGB min, PointRGB max) : this(null, min, max)
		{
		}
	}
}
