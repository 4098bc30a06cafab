using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Ralrarex.Common.Resources
{
    /// <summary>
    /// An icon drawn from a geometry of the application's resources, or loaded from a URI. The
    /// rendered image is cached until <see cref="ResetImageSource"/>.
    /// </summary>
    public class IconSource : IIconSource
    {
        private ImageSource _imageSource;

        public IconSource()
        {
        }

        /// <param name="geometryResourceKey">The key of a Geometry in the application's resources.</param>
        public IconSource(string geometryResourceKey, Brush fillBrush, Brush strokeBrush = null)
        {
            Geometry = Application.Current?.TryFindResource(geometryResourceKey) as Geometry;
            FillBrush = fillBrush;
            StrokeBrush = strokeBrush;
        }

        public Geometry Geometry { get; set; }

        public Brush FillBrush { get; set; }

        public Brush StrokeBrush { get; set; }

        public float StrokeThickness { get; set; }

        public Uri UriSource { get; set; }

        public ImageSource GetImageSource(Brush brush, Pen pen)
        {
            if (UriSource != null)
            {
                return new BitmapImage(UriSource);
            }

            return Geometry == null ? null : new DrawingImage(new GeometryDrawing(brush, pen, Geometry));
        }

        public ImageSource GetImageSource(Brush fillBrush, float stokeThickness, Brush strokeBrush)
        {
            return GetImageSource(fillBrush, strokeBrush == null ? null : new Pen(strokeBrush, stokeThickness));
        }

        public ImageSource GetImageSource()
        {
            return _imageSource ??= GetImageSource(FillBrush, StrokeThickness, StrokeBrush);
        }

        public void ResetImageSource()
        {
            _imageSource = null;
        }
    }
}
