/*
 * Code-behind for a WPF user control whose whole content is declared in XAML.
 */
using System.Windows.Controls;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.DeviceCreation
{
    public partial class ComPortConnectionParameterView : UserControl
    {
        public ComPortConnectionParameterView()
        {
            InitializeComponent();
        }
    }
}
