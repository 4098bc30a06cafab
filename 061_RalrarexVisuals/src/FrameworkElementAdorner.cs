/*
 * Hosts one UIElement as the adorner's only visual child and places it beside or over the adorned
 * element. One pair of alignments picks an anchor point on the adorned element from its
 * ActualWidth and ActualHeight. The other pair shifts the hosted element away from that anchor by
 * its DesiredSize. ArrangeOverride adds the two offsets on each axis and arranges the child at its
 * desired size. Stretch is treated like Center in all four offset helpers.
 */
using System;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace Ralrarex.Visuals
{
    // From https://github.com/DevExpress-Examples/how-to-position-an-adorner-element-in-relation-to-adorned-element-by-implementing-a-custom--e3137
    public class FrameWorkElementAdorner : Adorner
    {
        /// <summary>
        /// May be null: then VisualChildrenCount reports zero and ArrangeOverride places nothing.
        /// </summary>
        readonly UIElement _adorningElement;

        public HorizontalAlignment HorizontalAlignmentToAdornedElement { get; set; } = HorizontalAlignment.Center;
        public VerticalAlignment VerticalAlignmentToAdornedElement { get; set; } = VerticalAlignment.Center;

        public HorizontalAlignment HorizontalAlignmentOfAdorningElement { get; set; } = HorizontalAlignment.Center;
        public VerticalAlignment VerticalAlignmentOfAdorningElement { get; set; } = VerticalAlignment.Center;

        public FrameWorkElementAdorner(FrameworkElement adornedElement, UIElement adorningElement) : base(adornedElement)
        {
            _adorningElement = adorningElement;
            if (adorningElement != null)
            {
                // Registering the child as a visual child is what lets it render;
                // VisualChildrenCount and GetVisualChild must report the same single child.
                AddVisualChild(adorningElement);
            }
        }

        protected override int VisualChildrenCount => _adorningElement != null ? 1 : 0;

        protected override Size ArrangeOverride(Size finalSize)
        {
            if (_adorningElement != null)
            {
                // Each axis adds an anchor offset and a child offset. Example: an adorned element
                // 100 wide, a child 40 wide, HorizontalAlignmentToAdornedElement Right and
                // HorizontalAlignmentOfAdorningElement Left give X = 100 + (-40) = 60, so the
                // child spans 60 to 100 and its right edge sits on the adorned element's right
                // edge.
                var position = new Point
                {
                    X = GetXPositionRelativeToAdorned() + GetXPositionRelativeToAdorningElement(),
                    Y = GetYPositionRelativeToAdorned() + GetYPositionRelativeToAdorningElement()
                };
                _adorningElement.Arrange(new Rect(position, _adorningElement.DesiredSize));
            }
            // The adorner keeps the size it was given whatever the child's size.
            return finalSize;
        }

        protected override Visual GetVisualChild(int index)
        {
            return index == 0 && _adorningElement != null ? _adorningElement : base.GetVisualChild(index);
        }


        /// <summary>
        /// Offset of the child from the anchor: Left puts the whole child left of the anchor,
        /// Center centres it on the anchor and Right starts it at the anchor. Any other value
        /// throws ArgumentOutOfRangeException.
        /// </summary>
        double GetXPositionRelativeToAdorningElement()
        {
            return HorizontalAlignmentOfAdorningElement switch
            {
                HorizontalAlignment.Left => -_adorningElement.DesiredSize.Width,
                HorizontalAlignment.Stretch or
                HorizontalAlignment.Center => -_adorningElement.DesiredSize.Width / 2,
                HorizontalAlignment.Right => 0,
                _ => throw new ArgumentOutOfRangeException()
            };
        }

        /// <summary>
        /// Anchor X inside the adorned element. The cast holds because the constructor only accepts
        /// a FrameworkElement.
        /// </summary>
        double GetXPositionRelativeToAdorned()
        {
            return HorizontalAlignmentToAdornedElement switch
            {
                HorizontalAlignment.Left => 0,
                HorizontalAlignment.Stretch or
                HorizontalAlignment.Center => ((FrameworkElement)AdornedElement).ActualWidth / 2,
                HorizontalAlignment.Right => ((FrameworkElement)AdornedElement).ActualWidth,
                _ => throw new ArgumentOutOfRangeException()
            };
        }

        /// <summary>
        /// Top puts the child entirely above the anchor, Center centres it and Bottom starts it at
        /// the anchor.
        /// </summary>
        double GetYPositionRelativeToAdorningElement()
        {
            return VerticalAlignmentOfAdorningElement switch
            {
                VerticalAlignment.Top => -_adorningElement.DesiredSize.Height,
                VerticalAlignment.Stretch or
                VerticalAlignment.Center => -_adorningElement.DesiredSize.Height / 2,
                VerticalAlignment.Bottom => 0,
                _ => throw new ArgumentOutOfRangeException()
            };
        }

        /// <summary>
        /// Anchor Y: 0 for Top, half of ActualHeight for Center or Stretch, and the full height for
        /// Bottom.
        /// </summary>
        double GetYPositionRelativeToAdorned()
        {
            return VerticalAlignmentToAdornedElement switch
            {
                VerticalAlignment.Top => 0,
                VerticalAlignment.Stretch or
                VerticalAlignment.Center => ((FrameworkElement)AdornedElement).ActualHeight / 2,
                VerticalAlignment.Bottom => ((FrameworkElement)AdornedElement).ActualHeight,
                _ => throw new ArgumentOutOfRangeException()
            };
        }
    }
}
