/*
 * WPF user control in the dialogs namespace, with everything shown defined in XAML.
 */
using System.Windows.Controls;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.GroupPanels.Dialogs
{
    public partial class NewDashboardSelectionView : UserControl
    {
        public NewDashboardSelectionView()
        {
            // Turns the markup into this control's content when it is created.
            InitializeComponent();
        }
    }
}
