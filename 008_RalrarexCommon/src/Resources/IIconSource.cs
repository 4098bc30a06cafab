/*
 * WPF icon defined by a geometry with fill brush, stroke brush and stroke thickness, or by a URI.
 * It yields an ImageSource from its own settings or from a brush and pen passed in, and can reset
 * that image source.
 */
using System;
using System.Windows.Media;

namespace Ralrarex.Common.Resources
{
    public interface IIconSource
    {
        Geometry Geometry { get; set; }
        Brush FillBrush { get; set; }
        Brush StrokeBrush { get; set; }
        float StrokeThickness { get; set; }

        Uri UriSource { get; set; }

        ImageSource GetImageSource(Brush brush, Pen pen);
        ImageSource GetImageSource(Brush fillBrush, float stokeThickness, Brush strokeBrush);
        ImageSource GetImageSource();
        void ResetImageSource();
    }
}
