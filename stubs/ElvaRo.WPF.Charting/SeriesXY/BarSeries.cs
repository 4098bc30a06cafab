// Stands in for the ElvaRo WPF charting library's bar series (not served by any registry here).
// It keeps the bar values it is given and draws nothing.
using System;
using System.Linq;
using System.Windows.Media;
using ElvaRo.WPF.Charting.Axes;
using ElvaRo.WPF.Charting.Views.ViewXY;

namespace ElvaRo.WPF.Charting.SeriesXY
{
    /// <summary>
    /// Bars, each with a value at a location along the X axis.
    /// </summary>
    public class BarSeries : SeriesBaseXY
    {
        private BarSeriesValue[] _values = Array.Empty<BarSeriesValue>();

        public BarSeries()
        {
        }

        public BarSeries(ViewXY owner, AxisX axisX, AxisY axisY) : base(owner, axisX, axisY)
        {
        }

        public BarSeriesValue[] Values
        {
            get => _values;
            set => _values = value ?? Array.Empty<BarSeriesValue>();
        }

        public int ValuesCount => _values.Length;

        public Fill Fill { get; set; } = new Fill();

        public double BorderWidth { get; set; }

        public Shadow Shadow { get; } = new Shadow();

        public BarLabelStyle LabelStyle { get; } = new BarLabelStyle();

        public double BarThickness { get; set; }

        internal override (double Min, double Max)? GetXRange()
        {
            return _values.Length == 0 ? null : (_values.Min(v => v.Location), _values.Max(v => v.Location));
        }

        internal override (double Min, double Max)? GetYRange(double xMin, double xMax)
        {
            var ys = _values.Where(v => v.Location >= xMin && v.Location <= xMax).Select(v => v.Value).ToList();
            return ys.Count == 0 ? null : (ys.Min(), ys.Max());
        }
    }

    /// <summary>
    /// One bar: its value, its location along the X axis and its label text.
    /// </summary>
    public struct BarSeriesValue
    {
        public double Value { get; set; }

        public double Location { get; set; }

        public string Text { get; set; }
    }

    /// <summary>
    /// How the value labels of bars are written.
    /// </summary>
    public class BarLabelStyle
    {
        public bool Visible { get; set; } = true;

        public double Angle { get; set; }

        public Color Color { get; set; }

        public WpfFont Font { get; set; } = new WpfFont();

        public BarsTitleHorizontalAlign HorizAlign { get; set; }

        public bool Outside { get; set; }
    }
}
