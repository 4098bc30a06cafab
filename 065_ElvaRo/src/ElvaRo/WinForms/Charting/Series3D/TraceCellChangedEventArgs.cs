/*
 * Event data holding a surface series and a new column and row pair.
 */
namespace ElvaRo.WinForms.Charting.Series3D
{
	public class TraceCellChangedEventArgs : ChartEventArgs
	{
		public SurfaceSeries3DBase Series;
		public int NewColumn;
		public int NewRow;
	}
}
