/*
 * Code-behind for the preview dialog's XAML view; it only loads the markup, and all behaviour
 * lives in the view model.
 */
using System.Windows.Controls;

namespace Ralrarex.Plugins.AddOns.Connectivity.Connections.Views
{
    /// <summary>
    /// Interaction logic for FoundIoddPreviewUserContentView.xaml
    /// </summary>
    public partial class FoundIoddPreviewUserContentView : UserControl
    {
        public FoundIoddPreviewUserContentView()
        {
            InitializeComponent();
        }
    }
}
