/*
 * WPF user control whose constructor only loads the element tree declared in its XAML file.
 */
using System.Windows.Controls;

namespace Ralrarex.Plugins.AddOns.Connectivity.Groups.Master.Authentication
{
    /// <summary>
    /// Interaction logic for ConnectionAuthenticationSettingsView.xaml
    /// </summary>
    public partial class ConnectionAuthenticationSettingsView : UserControl
    {
        public ConnectionAuthenticationSettingsView()
        {
            // Without this call the control renders empty.
            InitializeComponent();
        }
    }
}
