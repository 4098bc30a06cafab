namespace ElvaRo.WPF.Charting.Series3D
{
    /// <summary>Informs a new cell placement when TraceCellHighlight has changed.</summary>
    public class TraceCellChangedEventArgs : ChartEventArgs
    {
        /// <summary>
        /// The surface series whose highlighted cell moved; NewColumn and NewRow index into it.
        /// </summary>
        public SurfaceSeries3DBase Series;
        /// <summary>The column where cell changed</summary>
        public int NewColumn;
        /// <summary>The row where cell changed</summary>
        public int NewRow;
    }
} 
