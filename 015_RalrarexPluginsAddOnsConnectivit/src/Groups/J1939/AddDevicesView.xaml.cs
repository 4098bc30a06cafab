/*
 * WPF user control that adds no behavior beyond what its XAML markup declares.
 */
using System.Windows.Controls;

namespace Ralrarex.Plugins.AddOns.Connectivity.Groups.J1939
{
    /// <summary>
    /// Interaction logic for AddDevicesView.xaml
    /// </summary>
    public partial class AddDevicesView : UserControl
    {
        public AddDevicesView()
        {
            // Builds the element tree declared in the XAML.
            InitializeComponent();
        }
    }
}
