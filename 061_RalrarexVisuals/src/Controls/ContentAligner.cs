/*
 * Fits its content into a square whose side is the smaller of the available width and height, less
 * the content's margins. The template is a bare Canvas holding a ContentControl bound to Content,
 * so the canvas places the content without stretching it. Measuring stores the side in Length, and
 * arranging reports Length by Length.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Ralrarex.Visuals.Controls;

[System.Windows.Markup.ContentProperty("Content")]
public class ContentAligner : Control
{
    public static readonly DependencyProperty LengthProperty =
        DependencyProperty.Register(nameof(Length), typeof(double), typeof(ContentAligner),
            new PropertyMetadata(0d));
    public static readonly DependencyProperty ContentProperty =
        DependencyProperty.Register(nameof(Content), typeof(object), typeof(ContentAligner)
            , new PropertyMetadata(null));

    public ContentAligner()
    {
        var templateKey = new ControlTemplate(typeof(Control));

        var canvasPanelFactory = new FrameworkElementFactory(typeof(Canvas));
        templateKey.VisualTree = canvasPanelFactory;

        var contentControlFactory = new FrameworkElementFactory(typeof(ContentControl));
        canvasPanelFactory.AppendChild(contentControlFactory);

        // The binding's Source is this control, so it reads Content directly rather than through
        // the DataContext.
        contentControlFactory.SetBinding(ContentControl.ContentProperty, new Binding(nameof(Content))
        {
            Source = this
        });
        Template = templateKey;
    }

    public object Content
    {
        get { return GetValue(ContentProperty); }
        set { SetValue(ContentProperty, value); }
    }

    public double Length
    {
        get { return (double)GetValue(LengthProperty); }
        set { SetValue(LengthProperty, value); }
    }

    protected override Size MeasureOverride(Size constraint)
    {
        // Without a framework element there is no margin to account for. The control takes all the
        // finite space and reports zero for any infinite dimension.
        if (Content is not FrameworkElement element)
        {
            return new Size(
                double.IsInfinity(constraint.Width) ? 0 : constraint.Width,
                double.IsInfinity(constraint.Height) ? 0 : constraint.Height);
        }

        var height = constraint.Height
                     - element.Margin.Top
                     - element.Margin.Bottom;

        var width = constraint.Width
                    - element.Margin.Left
                    - element.Margin.Right;

        // Example: a 200 by 100 constraint with 10 margins on every side gives width 180 and
        // height 80, so Length is 80. If only one side is infinite, the finite side wins. If both
        // are infinite, Length is reset to 0 below.
        Length = Math.Min(height, width);
        if (double.IsInfinity(Length))
        {
            Length = 0;
        }
        element.InvalidateMeasure();
        // An infinite dimension gets the square side plus the margins on that axis, so the
        // content's margins count in the reported size.
        return new Size(
            double.IsInfinity(constraint.Width) ? Length + element.Margin.Left + element.Margin.Right : constraint.Width,
            double.IsInfinity(constraint.Height) ? Length + element.Margin.Top + element.Margin.Bottom : constraint.Height);
    }

    protected override Size ArrangeOverride(Size arrangeBounds)
    {
        return base.ArrangeOverride(new Size(Length, Length));
    }
}
