/*
 * Code-behind for a WPF user control; construction just runs InitializeComponent to build the
 * XAML-declared content.
 */
using System.Windows;
using System.Windows.Controls;

namespace Ralrarex.Plugins.AddOns.IoddExplorer.Groups
{
    public partial class VendorInfoView : UserControl
    {
        public VendorInfoView()
        {
            InitializeComponent();
        }
    }
}
