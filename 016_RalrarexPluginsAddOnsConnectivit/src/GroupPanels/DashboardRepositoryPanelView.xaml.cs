/*
 * Code-behind for a WPF user control whose layout comes entirely from XAML.
 */
using System.Windows.Controls;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.GroupPanels
{
    public partial class DashboardRepositoryPanelView : UserControl
    {
        public DashboardRepositoryPanelView()
        {
            // Without this call the markup is never loaded and the control shows nothing.
            InitializeComponent();
        }
    }
}
