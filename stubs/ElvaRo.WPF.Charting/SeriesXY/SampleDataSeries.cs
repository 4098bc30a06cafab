// Stands in for the ElvaRo WPF charting library's sample data series (not served by any registry
// here). It keeps the samples it is given and draws nothing.
using System.Collections.Generic;
using System.Linq;
using ElvaRo.WPF.Charting.Axes;
using ElvaRo.WPF.Charting.Views.ViewXY;

namespace ElvaRo.WPF.Charting.SeriesXY
{
    /// <summary>
    /// A line through samples taken at a steady interval: sample i lies at
    /// FirstSampleTimeStamp + i (one X unit between samples).
    /// </summary>
    public class SampleDataSeries : SeriesBaseXY
    {
        private readonly List<double> _samples = new List<double>();

        public SampleDataSeries(ViewXY owner, AxisX axisX, AxisY axisY) : base(owner, axisX, axisY)
        {
        }

        public SampleFormat SampleFormat { get; set; }

        public double FirstSampleTimeStamp { get; set; }

        public LineStyle LineStyle { get; set; } = new LineStyle();

        public int PointCount => _samples.Count;

        /// <summary>
        /// Appends the samples; returns the number of samples the series holds then.
        /// </summary>
        public int AddSamples(float[] samples, bool invalidateChart)
        {
            _samples.AddRange(samples.Select(s => (double)s));
            return _samples.Count;
        }

        internal override (double Min, double Max)? GetXRange()
        {
            return _samples.Count == 0 ? null : (FirstSampleTimeStamp, FirstSampleTimeStamp + _samples.Count - 1);
        }

        internal override (double Min, double Max)? GetYRange(double xMin, double xMax)
        {
            var ys = _samples
                .Where((y, i) => FirstSampleTimeStamp + i >= xMin && FirstSampleTimeStamp + i <= xMax && !double.IsNaN(y))
                .ToList();
            return ys.Count == 0 ? null : (ys.Min(), ys.Max());
        }
    }
}
