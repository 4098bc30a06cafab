/*
 * Event data holding a 3D series, a numeric value left as NaN until set, and a string form.
 */
namespace ElvaRo.WinForms.Charting.Series3D
{
	public class SupplyCustomValueStringEventArgs : ChartEventArgs
	{
		public SeriesBase3D Series;
		public double Value=double.NaN;
		public string ValueAsString = "";
	}
}
