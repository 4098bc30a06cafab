using ElvaRo.WPF.ChartingMVVM.BaseInterfaces;
using ElvaRo.WPF.ChartingMVVM.Maths;
using ElvaRo.WPF.ChartingMVVM.Extension;
using ElvaRo.WPF.ChartingMVVM.ChartFormating;

namespace ElvaRo.WPF.ChartingMVVM.Series3D
{       
	/// <summary>
    /// Collection of bar series.
	/// </summary>
	public class BarSeries3DCollection : ChildObjectCollection<BarSeries3D> 
	{
		/// <summary>
		/// Collection constructor. Do not use.
		/// </summary>
		public BarSeries3DCollection() 
		{
			// The type code is set in the constructor; the base collection defines what it means,
			// so keep the value unchanged.
			typeCode = 2048u;
		}
	}	
}
