using System.Linq;
using System.Windows;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Layout
{
    /// <summary>
    ///     This interface should be implemented by a class, where updates of the viewport are handled.
    /// </summary>
    public interface IDashboardViewHandler
    {
        /// <summary>
        /// Viewport corners and size, read by the dashboard view model before it scrolls with the
        /// methods below.
        /// </summary>
        Point TopLeftVisiblePosition { get; }
        Point BottomRightVisiblePosition { get; }
        double VisibleWidth { get; }
        double VisibleHeight { get; }

        /// <summary>
        /// This method is used from the dashboard view model to shift the content horizontally.
        /// </summary>
        /// <param name="offset">The offset.</param>
        void ScrollToHorizontalOffset(double offset);

        /// <summary>
        /// This method is used from the dashboard view model to shift the content vertically.
        /// </summary>
        /// <param name="offset">The offset.</param>
        void ScrollToVerticalOffset(double offset);
    }
 }
