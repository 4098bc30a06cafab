/*
 * WPF user control code-behind whose constructor loads its XAML-defined visual tree.
 */
using System.Windows.Controls;

namespace Ralrarex.Plugins.AddOns.IoddExplorer.Docs
{
    public partial class VendorIoddListView : UserControl
    {
        public VendorIoddListView()
        {
            InitializeComponent();
        }
    }
}
