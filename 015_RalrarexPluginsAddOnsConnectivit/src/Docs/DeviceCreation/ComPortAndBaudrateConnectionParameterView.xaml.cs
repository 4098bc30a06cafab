/*
 * WPF user control code-behind with no logic of its own beyond loading its markup.
 */
using System.Windows.Controls;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.DeviceCreation
{
    public partial class ComPortAndBaudrateConnectionParameterView : UserControl
    {
        public ComPortAndBaudrateConnectionParameterView()
        {
            // Must run first so the XAML-declared elements exist.
            InitializeComponent();
        }
    }
}
