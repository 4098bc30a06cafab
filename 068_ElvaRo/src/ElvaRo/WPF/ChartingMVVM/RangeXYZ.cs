/*
 * Three-dimensional range between two PointDoubleXYZ bounds, defaulting to the unit cube from
 * (0,0,0) to (1,1,1); otherwise PointDoubleXYZRange takes the given bounds.
 */
using System;

namespace ElvaRo.WPF.ChartingMVVM
{
	[Serializable]
	public class RangeXYZ : PointDoubleXYZRange
	{
		public RangeXYZ() : base()
		{
			m_min = new PointDoubleXYZ(0.0, 0.0, 0.0);
			m_max = new PointDoubleXYZ(1.0, 1.0, 1.0);
			// Called only once both default bounds are set.
			leyuj();
		}

		public RangeXYZ(IChartNode owner, PointDoubleXYZ min, PointDoubleXYZ max) : base(owner, min, max)
		{
		}

		public RangeXYZ(PointDoubleXYZ min, PointDoubleXYZ max) : this(null, min, max)
		{
		}
	}
}
