/*
 * WPF user control with no code-behind logic; its constructor only instantiates the elements
 * declared in XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace Ralrarex.Plugins.AddOns.Connectivity.Groups.Dashboard
{
    public partial class DashboardImportExportGroupView : System.Windows.Controls.UserControl
    {
        public DashboardImportExportGroupView()
        {
            InitializeComponent();
        }
    }
}
