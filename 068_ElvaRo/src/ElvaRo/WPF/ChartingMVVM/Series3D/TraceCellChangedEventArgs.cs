using ElvaRo.WPF.ChartingMVVM.ChartFormating;
namespace ElvaRo.WPF.ChartingMVVM.Series3D
{
	/// <summary>
    /// Contains information about currently traced surface and row and column of traced cell
    /// between which interpolation is done, i.e. current trace cell location.
    /// This event is raised when traced cell changes.
	/// </summary>
	
	public class TraceCellChangedEventArgs : ChartEventArgs
	{
		/// <summary>
		/// Series which contains traced cell.
		/// </summary>
		
		public SurfaceSeries3DBase Series;
		/// <summary>
		/// New column at which traced cell can be find.
		/// </summary>
		
		public int NewColumn= 0;

		/// <summary>
		///  New row at which traced cell can be find.
		/// </summary>
		
		public int NewRow= 0;
	}
}
