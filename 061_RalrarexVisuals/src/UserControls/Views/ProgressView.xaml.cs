/*
 * Code-behind that only loads the XAML layout for progress display.
 */
namespace Ralrarex.Visuals.UserControls.Views
{
    public partial class ProgressView
    {
        public ProgressView()
        {
            InitializeComponent();
        }
    }
}
