/*
 * WPF user control whose constructor just builds the element tree declared in its XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace Ralrarex.Plugins.AddOns.Connectivity.Groups.Can
{
    public partial class CanDeviceDisconnectView : System.Windows.Controls.UserControl
    {
        public CanDeviceDisconnectView()
        {
            InitializeComponent();
        }
    }
}
