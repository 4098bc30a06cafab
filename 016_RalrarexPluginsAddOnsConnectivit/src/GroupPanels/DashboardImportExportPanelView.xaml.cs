/*
 * WPF user control code-behind that holds no logic beyond its constructor.
 */
using System.Windows.Controls;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.GroupPanels
{
    public partial class DashboardImportExportPanelView : UserControl
    {
        public DashboardImportExportPanelView()
        {
            // Loads the paired XAML markup and builds the control's visual tree from it.
            InitializeComponent();
        }
    }
}
