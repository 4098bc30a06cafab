/*
 * WPF user control; its content and layout come entirely from the paired XAML markup.
 */
using System.Windows.Controls;

namespace Ralrarex.Plugins.AddOns.Connectivity.Groups.J1939
{
    /// <summary>
    /// Interaction logic for CommandAddressView.xaml
    /// </summary>
    public partial class CommandAddressView : UserControl
    {
        public CommandAddressView()
        {
            // Loads the markup so that its named elements exist.
            InitializeComponent();
        }
    }
}
