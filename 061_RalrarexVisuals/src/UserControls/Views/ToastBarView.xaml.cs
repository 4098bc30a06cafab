/*
 * Code-behind that only loads the XAML layout of the toast bar.
 */
namespace Ralrarex.Visuals.UserControls.Views
{
    public partial class ToastBarView
    {
        public ToastBarView()
        {
            InitializeComponent();
        }
    }
}
