// Stands in for the ElvaRo WPF charting library's point types (not served by any registry here).
namespace ElvaRo.WPF.Charting
{
    /// <summary>
    /// One point of a point-line series, with a tag of the caller's own.
    /// </summary>
    public struct SeriesPoint
    {
        public SeriesPoint(double x, double y)
        {
            X = x;
            Y = y;
            Tag = null;
        }

        public double X;

        public double Y;

        public object Tag;
    }

    /// <summary>
    /// A place given by an X and a Y value.
    /// </summary>
    public class PointDoubleXY
    {
        public PointDoubleXY()
        {
        }

        public PointDoubleXY(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; set; }

        public double Y { get; set; }

        public void SetValues(double x, double y)
        {
            X = x;
            Y = y;
        }
    }
}
