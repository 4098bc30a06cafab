/*
 * Returns a Viewbox's horizontal scale as its width divided by its child's width, for example 300
 * / 150 = 2. It returns positive infinity when there is no FrameworkElement child.
 */
using System.Windows;
using System.Windows.Controls;

namespace Ralrarex.Visuals.Ex
{
    public static class ViewboxEx
    {
        public static double GetScaleFactor(this Viewbox viewbox)
        {
            if (viewbox.Child is FrameworkElement child)
            {
                return viewbox.ActualWidth / child.ActualWidth;
            }
            return double.PositiveInfinity;
        }
    }
}
