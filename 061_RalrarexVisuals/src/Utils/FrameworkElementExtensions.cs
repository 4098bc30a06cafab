/*
 * Measures an element's top-left corner in screen coordinates, with its actual width and height,
 * as UiElementProportions.
 */
using System.Windows;

namespace Ralrarex.Visuals.Utils
{
    public static class FrameworkElementExtensions
    {
        public static UiElementProportions GetProportions(this FrameworkElement element)
        {
            return new UiElementProportions(element.PointToScreen(new Point(0, 0)), element.ActualWidth, element.ActualHeight);
        }
    }
}
