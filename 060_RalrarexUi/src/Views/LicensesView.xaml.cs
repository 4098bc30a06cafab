/*
 * Code-behind for the licenses view, which only loads its XAML content.
 */
using System.Windows.Controls;

namespace Ralrarex.Ui.Views
{
    public partial class LicensesView : UserControl
    {
        public LicensesView()
        {
            InitializeComponent();
        }
    }
}
