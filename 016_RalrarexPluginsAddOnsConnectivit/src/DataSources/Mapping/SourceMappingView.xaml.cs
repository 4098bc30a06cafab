/*
 * Code-behind for a WPF user control that loads its XAML and cancels bring-into-view requests
 * passed to its handler.
 */
using System.Windows;
using System.Windows.Controls;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources.Mapping;

public partial class SourceMappingView : UserControl {
    public SourceMappingView() {
        InitializeComponent();
    }

    /// <summary>
    /// Marking the request handled stops it bubbling further, so no enclosing ScrollViewer scrolls
    /// in response to it.
    /// </summary>
    private void ComboBoxItem_RequestBringIntoView(object sender, RequestBringIntoViewEventArgs e) { e.Handled = true; }
}
