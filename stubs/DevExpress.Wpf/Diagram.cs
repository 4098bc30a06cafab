// Stands in for DevExpress' WPF diagram control (package DevExpress.Wpf.Diagram, not served here):
// plain WPF objects holding the items, sizes, positions and connector settings the code gives them.
// They draw nothing of their own.
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using DevExpress.Diagram.Core;

[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/diagram", "DevExpress.Xpf.Diagram")]

namespace DevExpress.Diagram.Core
{
    public enum ConnectorType
    {
        Curved,
        RightAngle,
        Straight
    }

    /// <summary>
    /// The shape drawn at a connector's end.
    /// </summary>
    public class ArrowDescription
    {
        public ArrowDescription(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    /// <summary>
    /// The automatic layouts a diagram offers.
    /// </summary>
    public enum DiagramLayoutKind
    {
        Tree,
        MindMap,
        Hierarchical,
        MindMapTree,
        TipOverTree
    }

    public enum PointerToolDragMode
    {
        Default,
        Pan,
        Select
    }

    public enum DiagramScrollMode
    {
        Page,
        Content
    }

    public static class ArrowDescriptions
    {
        public static ArrowDescription Filled90 { get; } = new ArrowDescription(nameof(Filled90));
    }
}

namespace DevExpress.Xpf.Diagram
{
    public class DiagramItem : Control
    {
        /// <summary>
        /// The item's top left corner on the diagram's page.
        /// </summary>
        public Point Position { get; set; }
    }

    public class DiagramContainer : DiagramItem
    {
    }

    public class DiagramConnector : DiagramItem
    {
        public DiagramItem BeginItem { get; set; }

        public DiagramItem EndItem { get; set; }

        public ConnectorType Type { get; set; }

        public int BeginItemPointIndex { get; set; }

        public int EndItemPointIndex { get; set; }

        public double StrokeThickness { get; set; }

        public Brush Stroke { get; set; }

        public ArrowDescription EndArrow { get; set; }
    }

    public class DiagramControl : Control
    {
        public ObservableCollection<DiagramItem> Items { get; } = new ObservableCollection<DiagramItem>();

        public double ZoomFactor { get; set; } = 1;

        public double MinZoomFactor { get; set; }

        public double MaxZoomFactor { get; set; }

        public PointerToolDragMode PointerToolDragMode { get; set; }

        public DiagramScrollMode ScrollMode { get; set; }

        /// <summary>
        /// Scales the drawing to the control's size; the stand-in lays nothing out.
        /// </summary>
        public void FitToDrawing()
        {
        }

        /// <summary>
        /// Shows no context menu on the diagram.
        /// </summary>
        public void HideContextMenu()
        {
            ContextMenu = null;
        }

        /// <summary>
        /// The automatic layouts; the stand-in positions nothing.
        /// </summary>
        public void ApplyTreeLayout()
        {
        }

        public void ApplyTipOverTreeLayout()
        {
        }

        public void ApplyMindMapTreeLayout()
        {
        }

        /// <summary>
        /// Scales the page to the control's size; the stand-in lays nothing out.
        /// </summary>
        public void FitToPage()
        {
        }
    }
}
