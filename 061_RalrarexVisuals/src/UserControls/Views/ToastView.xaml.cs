/*
 * Code-behind that only loads the XAML layout of one toast.
 */
namespace Ralrarex.Visuals.UserControls.Views
{
    public partial class ToastView
    {
        public ToastView()
        {
            InitializeComponent();
        }
    }
}
