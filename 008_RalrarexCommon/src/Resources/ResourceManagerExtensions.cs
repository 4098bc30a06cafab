using System.Windows.Media;

namespace Ralrarex.Common.Resources
{
    /// <summary>
    /// Icons drawn from the geometries of the application's resources.
    /// </summary>
    public static class ResourceManagerExtensions
    {
        /// <summary>
        /// The geometry under <paramref name="geometryKey"/>, filled with the brush; the image is
        /// frozen, so it can be shared across threads.
        /// </summary>
        public static ImageSource GetGeometryImage(this IResourceManager resourceManager, string geometryKey, Brush brush)
        {
            var image = new DrawingImage(new GeometryDrawing
            {
                Geometry = resourceManager.GetResource<Geometry>(geometryKey),
                Brush = brush
            });
            image.Freeze();
            return image;
        }

        /// <summary>
        /// The geometry under <paramref name="geometryKey"/>, filled with the brush of the resources
        /// under <paramref name="brushKey"/>.
        /// </summary>
        public static ImageSource GetGeometryImage(this IResourceManager resourceManager, string geometryKey, string brushKey)
        {
            return resourceManager.GetGeometryImage(geometryKey, resourceManager.GetResource<Brush>(brushKey));
        }
    }
}
