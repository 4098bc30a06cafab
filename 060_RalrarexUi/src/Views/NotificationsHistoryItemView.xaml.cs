/*
 * Passes mouse-wheel scrolling from a notification history item to its nearest enclosing
 * ScrollViewer, but only while the item is loaded.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Ralrarex.Ui.ViewModels;
using Ralrarex.Visuals.Utils;

namespace Ralrarex.Ui.Views;

public partial class NotificationsHistoryItemView : UserControl {
    public NotificationsHistoryItemView() {

        this.Loaded += OnLoaded;
        InitializeComponent();
    }

    private void OnLoaded(object sender, RoutedEventArgs e)
    {
        // Removing this handler stops repeated Loaded events from attaching duplicate wheel
        // handlers; OnUnloaded adds it back so a reloaded item reattaches once.
        this.Loaded -= OnLoaded;
        this.Unloaded += OnUnloaded;
        this.PreviewMouseWheel += this.OnPreviewMouseWheel;
    }

    private void OnUnloaded(object sender, RoutedEventArgs e)
    {
        this.Loaded += OnLoaded;
        this.Unloaded -= OnUnloaded;
        this.PreviewMouseWheel -= this.OnPreviewMouseWheel;
    }

    private void OnPreviewMouseWheel(object sender, MouseWheelEventArgs e)
    {
        var scrollViewer = this.FindParentByType<ScrollViewer>();
        // A positive Delta means the wheel rolled up, so a Delta of 120 lowers the offset by 120
        // and scrolls toward the top. With no ScrollViewer parent, nothing happens.
        scrollViewer?.ScrollToVerticalOffset(scrollViewer.VerticalOffset - e.Delta);
    }
}
