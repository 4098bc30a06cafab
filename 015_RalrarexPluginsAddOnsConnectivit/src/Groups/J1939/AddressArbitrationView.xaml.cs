/*
 * WPF user control whose code-behind only builds the layout declared in its XAML.
 */
using System.Windows.Controls;

namespace Ralrarex.Plugins.AddOns.Connectivity.Groups.J1939
{
    /// <summary>
    /// Interaction logic for AddressArbitrationView.xaml
    /// </summary>
    public partial class AddressArbitrationView : UserControl
    {
        /// <summary>
        /// A public parameterless constructor lets XAML create this view.
        /// </summary>
        public AddressArbitrationView()
        {
            InitializeComponent();
        }
    }
}
