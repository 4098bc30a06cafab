/*
 * Integer range that defaults to bounds 0 and 1, or passes given bounds and an optional owner to
 * IntRange.
 */
using System;

namespace ElvaRo.WPF.ChartingMVVM
{
	[Serializable]
	public class RangeInt : IntRange
	{
		public RangeInt() : base()
		{
			m_min = 0;
			m_max = 1;
			leyuj();
		}

		public RangeInt(IChartNode owner, int min, int max) : base(owner, min, max)
		{
		}

		public RangeInt(int min, int max) : this(null, min, max)
		{
		}
	}
}
