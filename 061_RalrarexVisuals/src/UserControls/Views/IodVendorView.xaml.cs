/*
 * Code-behind that only loads the vendor control's XAML layout.
 */
using System.Windows.Controls;

namespace Ralrarex.Visuals.UserControls.Views
{
    public partial class IodVendorView : UserControl
    {
        public IodVendorView()
        {
            InitializeComponent();
        }
    }
}
