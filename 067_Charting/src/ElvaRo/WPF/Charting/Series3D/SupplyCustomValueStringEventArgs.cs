/*
 * Event data pairing a 3D series with a numeric value and its text.
 */
namespace ElvaRo.WPF.Charting.Series3D
{
    public class SupplyCustomValueStringEventArgs : ChartEventArgs
    {
        public SeriesBase3D Series;
        /// <summary>
        /// Defaults to NaN rather than zero.
        /// </summary>
        public double Value = double.NaN;
        public string ValueAsString = "";
    }
} 
