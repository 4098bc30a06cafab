/*
 * WPF user control code-behind that does nothing beyond loading the layout declared in its XAML
 * file.
 */
using System.Windows;
using System.Windows.Controls;

namespace Ralrarex.Plugins.AddOns.Connectivity.Groups.Dashboard
{
    public partial class DashboardRepositoryGroupView : System.Windows.Controls.UserControl
    {
        public DashboardRepositoryGroupView()
        {
            InitializeComponent();
        }
    }
}
