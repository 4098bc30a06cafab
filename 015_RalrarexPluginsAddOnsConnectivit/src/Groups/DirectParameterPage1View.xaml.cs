/*
 * WPF user control code-behind that only loads the layout described in its XAML file.
 */
using System.Windows;
using System.Windows.Controls;

namespace Ralrarex.Plugins.AddOns.Connectivity.Groups
{
    /// <summary>
    /// Interaction logic for DirectParameterPage1View.xaml
    /// </summary>
    public partial class DirectParameterPage1View : UserControl
    {
        public DirectParameterPage1View()
        {
            // Named XAML elements are not reachable until this call builds them.
            InitializeComponent();
        }
    }
}
