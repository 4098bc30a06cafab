/*
 * Renders a UI element into a 96-DPI Pbgra32 bitmap sized from its current RenderSize.
 */
using System.Windows;
using System.Windows.Media.Imaging;

namespace Ralrarex.Visuals.Utils
{
    public static class ScreenshotExtensions
    {
        public static BitmapSource TakeScreenshot(this UIElement element)
        {
            int dpi = 96;
            // Width and height are truncated to whole pixels, so a width of 100.7 gives 100.
            var bmp = new RenderTargetBitmap((int)element.RenderSize.Width, (int)element.RenderSize.Height, dpi, dpi, System.Windows.Media.PixelFormats.Pbgra32);
            bmp.Render(element);

            return bmp;
        }
    }
}
