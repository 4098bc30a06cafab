/*
 * WPF user control whose only code is the constructor shown here.
 */
using System.Windows.Controls;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.GroupPanels
{
    public partial class DashboardSelectionPanelView : UserControl
    {
        public DashboardSelectionPanelView()
        {
            // Connects the named XAML elements and content to this instance.
            InitializeComponent();
        }
    }
}
