// Stands in for the ElvaRo WPF charting library's custom axis ticks (not served by any registry
// here). They are kept as given; nothing is drawn.
using System.Collections.Generic;
using System.Windows.Media;

namespace ElvaRo.WPF.Charting.Axes
{
    /// <summary>
    /// A tick placed by the caller at a value of an axis, with its own label text.
    /// </summary>
    public class CustomAxisTick
    {
        public CustomAxisTick(AxisBase axis, double axisValue, string labelText, int tickLength, bool visible,
            Color color, CustomTickStyle style)
        {
            Axis = axis;
            AxisValue = axisValue;
            LabelText = labelText;
            TickLength = tickLength;
            Visible = visible;
            Color = color;
            Style = style;
        }

        public AxisBase Axis { get; }

        public double AxisValue { get; set; }

        public string LabelText { get; set; }

        public int TickLength { get; set; }

        public bool Visible { get; set; }

        public Color Color { get; set; }

        public CustomTickStyle Style { get; set; }
    }

    /// <summary>
    /// The custom ticks of an axis.
    /// </summary>
    public class CustomAxisTickList : List<CustomAxisTick>
    {
    }
}
