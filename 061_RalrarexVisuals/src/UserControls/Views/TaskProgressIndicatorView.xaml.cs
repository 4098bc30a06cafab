/*
 * Code-behind that only loads the XAML layout of this task progress indicator.
 */
namespace Ralrarex.Visuals.UserControls.Views
{
    public partial class TaskProgressIndicatorView
    {
        public TaskProgressIndicatorView()
        {
            InitializeComponent();
        }
    }
}
