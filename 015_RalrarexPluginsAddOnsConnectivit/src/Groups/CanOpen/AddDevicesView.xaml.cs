/*
 * Code-behind for the add devices view, whose constructor only loads the XAML-defined layout
 * through InitializeComponent.
 */
using System.Windows.Controls;

namespace Ralrarex.Plugins.AddOns.Connectivity.Groups.CanOpen
{
    /// <summary>
    /// Interaction logic for AddDevicesView.xaml.
    /// </summary>
    public partial class AddDevicesView : UserControl
    {
        public AddDevicesView()
        {
            InitializeComponent();
        }
    }
}
