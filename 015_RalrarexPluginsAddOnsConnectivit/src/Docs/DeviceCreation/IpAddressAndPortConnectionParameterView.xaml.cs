/*
 * Another WPF user control code-behind whose behavior all comes from its XAML markup.
 */
using System.Windows.Controls;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.DeviceCreation
{
    /// <summary>
    /// Interaction logic for IpAddressAndPortConnectionParameterView.xaml
    /// </summary>
    public partial class IpAddressAndPortConnectionParameterView : UserControl
    {
        public IpAddressAndPortConnectionParameterView()
        {
            // Creates the XAML-defined elements; any code that uses them must run after this call.
            InitializeComponent();
        }
    }
}
