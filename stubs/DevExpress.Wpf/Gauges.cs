// Stands in for DevExpress.Xpf.Gauges' linear gauge (packages DevExpress.Wpf.Gauges, not served
// here): a plain WPF control that draws nothing of its own.
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/gauges", "DevExpress.Xpf.Gauges")]

namespace DevExpress.Xpf.Gauges
{
    public class LinearGaugeControl : Control
    {
    }

    public enum ArcScaleLayoutMode
    {
        Circle,
        Ellipse,
        HalfTop,
        Wide
    }

    /// <summary>
    /// The arc scale of a circular gauge, with the layout it takes.
    /// </summary>
    public class ArcScale : Control
    {
        public ArcScaleLayoutMode LayoutMode { get; set; }
    }
}
