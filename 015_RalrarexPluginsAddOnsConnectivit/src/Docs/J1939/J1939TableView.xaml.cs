/*
 * WPF user control code-behind that only loads the layout declared in its paired XAML.
 */
using System.Windows.Controls;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.J1939
{
    /// <summary>
    /// Interaction logic for J1939TableView.xaml
    /// </summary>
    public partial class J1939TableView : UserControl
    {
        public J1939TableView()
        {
            // Builds the control's visual tree from XAML, so it must run before any named child is
            // used.
            InitializeComponent();
        }
    }
}
