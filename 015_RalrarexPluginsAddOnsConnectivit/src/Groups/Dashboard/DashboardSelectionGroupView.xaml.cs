/*
 * WPF user control whose constructor calls the generated InitializeComponent to build its
 * XAML-declared layout, nothing more.
 */
using System.Windows;
using System.Windows.Controls;

namespace Ralrarex.Plugins.AddOns.Connectivity.Groups.Dashboard
{
    public partial class DashboardSelectionGroupView : System.Windows.Controls.UserControl
    {
        public DashboardSelectionGroupView()
        {
            InitializeComponent();
        }
    }
}
