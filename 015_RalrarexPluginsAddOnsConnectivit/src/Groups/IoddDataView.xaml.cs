/*
 * Code-behind for a WPF user control whose visuals are all declared in XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace Ralrarex.Plugins.AddOns.Connectivity.Groups
{
    /// <summary>
    /// Interaction logic for IoddDataView.xaml
    /// </summary>
    public partial class IoddDataView : UserControl
    {
        public IoddDataView()
        {
            // Parses the XAML markup and creates the control's child elements.
            InitializeComponent();
        }
    }
}
