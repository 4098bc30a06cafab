/*
 * Code-behind for a WPF user control with no logic beyond its XAML.
 */
using System.Windows.Controls;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.DeviceCreation
{
    /// <summary>
    /// Interaction logic for EmptyConnectionParameterView.xaml
    /// </summary>
    public partial class EmptyConnectionParameterView : UserControl
    {
        public EmptyConnectionParameterView()
        {
            // Loads the XAML-declared content; without this call the control renders empty.
            InitializeComponent();
        }
    }
}
