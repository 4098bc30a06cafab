/*
 * Takes a snapshot of the area a ScrollViewer currently shows, in content coordinates, as two
 * corner points fixed when the object is created.
 */
using System.Windows;
using System.Windows.Controls;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Layout
{
    public class ScrollViewerInfo
    {
        public ScrollViewerInfo(ScrollViewer scrollViewer)
        {
            var horizontalOffset = scrollViewer.HorizontalOffset;
            var verticalOffset = scrollViewer.VerticalOffset;
            
            TopLeftPosition = new Point(horizontalOffset, verticalOffset);
            // Adds the control's rendered size to the scroll offsets. For example, offsets (100,
            // 50) on a 400 by 300 control give (500, 350).
            BottomRightPosition = new Point(scrollViewer.ActualWidth + horizontalOffset, scrollViewer.ActualHeight + verticalOffset);
        }

        public Point TopLeftPosition { get; }

        public Point BottomRightPosition { get; }
    }
}
