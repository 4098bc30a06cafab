// Stands in for the ElvaRo WPF charting library's XY annotation (not served by any registry here).
// It keeps its text, places and settings and draws nothing; it takes no mouse input, so its mouse
// events are never raised.
using System;
using System.Windows.Input;
using System.Windows.Media;
using ElvaRo.WPF.Charting.Axes;
using ElvaRo.WPF.Charting.Views.ViewXY;

namespace ElvaRo.WPF.Charting.Annotations
{
    /// <summary>
    /// A text box or label in the XY view, placed at a location and pointing at a target.
    /// </summary>
    public class AnnotationXY : IDisposable
    {
        public AnnotationXY(ViewXY owner, AxisX axisX, AxisY axisY)
        {
            Owner = owner;
            AssignXAxisIndex = owner.XAxes.IndexOf(axisX);
            AssignYAxisIndex = owner.YAxes.IndexOf(axisY);
        }

        public event MouseEventHandler MouseDown;

        public event MouseEventHandler MouseUp;

        /// <summary>
        /// Occurs while the user drags the annotation.
        /// </summary>
        public event MouseEventHandler DraggedByUser;

        public ViewXY Owner { get; }

        public int AssignXAxisIndex { get; set; }

        public int AssignYAxisIndex { get; set; }

        public string Text { get; set; }

        public bool Visible { get; set; } = true;

        public AnnotationStyle Style { get; set; }

        public CoordinateSystem LocationCoordinateSystem { get; set; }

        public AnnotationTargetCoordinates TargetCoordinateSystem { get; set; }

        public AnnotationXYSizing Sizing { get; set; }

        public PointDoubleXY LocationAxisValues { get; set; } = new PointDoubleXY();

        public PointDoubleXY TargetAxisValues { get; set; } = new PointDoubleXY();

        public PointDoubleXY LocationScreenCoords { get; set; } = new PointDoubleXY();

        public PointDoubleXY LocationRelativeOffset { get; set; } = new PointDoubleXY();

        public ScreenSize SizeScreenCoords { get; set; } = new ScreenSize();

        public double AutoSizePadding { get; set; }

        public double RotateAngle { get; set; }

        public Fill Fill { get; set; } = new Fill();

        public LineStyle BorderLineStyle { get; set; } = new LineStyle();

        public bool BorderVisible { get; set; } = true;

        public Shadow Shadow { get; } = new Shadow();

        public TextStyle TextStyle { get; } = new TextStyle();

        public Highlight Highlight { get; set; }

        public bool Behind { get; set; }

        public bool RenderBehindAxes { get; set; }

        public bool ClipInsideGraph { get; set; } = true;

        public bool KeepVisible { get; set; }

        public bool AllowUserInteraction { get; set; } = true;

        public bool AllowResize { get; set; } = true;

        public bool AllowRotate { get; set; } = true;

        public bool AllowAnchorAdjust { get; set; } = true;

        public bool AllowTargetMove { get; set; } = true;

        /// <summary>
        /// Moves the annotation to the end of the view's annotations, where it is drawn over the
        /// others.
        /// </summary>
        public void ChangeOrder(OrderChangeAction action)
        {
            if (action == OrderChangeAction.MoveToTop && Owner != null && Owner.Annotations.Remove(this))
            {
                Owner.Annotations.Add(this);
            }
        }

        /// <summary>
        /// Holds nothing to release.
        /// </summary>
        public void Dispose()
        {
        }
    }

    /// <summary>
    /// A size in screen pixels.
    /// </summary>
    public class ScreenSize
    {
        public double Width { get; set; }

        public double Height { get; set; }
    }

    /// <summary>
    /// How a text is written.
    /// </summary>
    public class TextStyle
    {
        public bool Visible { get; set; } = true;

        public Color Color { get; set; }
    }
}
