using System;
using ElvaRo.WPF.ChartingMVVM.ChartFormating;
namespace ElvaRo.WPF.ChartingMVVM.Series3D
{
	
	/// <summary>
	/// Arguments for SupplyCustomValueString event that is raised just before the chart draws 
	/// Y axis value along Y axis.		
	/// </summary>
	
	public class SupplyCustomValueStringEventArgs : ChartEventArgs
	{
		/// <summary>
		/// Series on to which event origins. This value is always null when time axis values
		/// are customized.
		/// </summary>
		public SeriesBase3D Series; //null as default
		
		/// <summary>
		/// Value to be customized (value between Y axis minimum and maximum).
		/// </summary>
        public double Value = Double.NaN;

		/// <summary>
		/// This string is drawn along Y axis. Assign any valid string to this.
		/// </summary>
		public string ValueAsString = null;
	}
}
