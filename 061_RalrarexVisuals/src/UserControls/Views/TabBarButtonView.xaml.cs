/*
 * Code-behind that only loads the XAML layout of a tab-bar button.
 */
namespace Ralrarex.Visuals.UserControls.Views
{
    public partial class TabBarButtonView
    {
        public TabBarButtonView()
        {
            InitializeComponent();
        }
    }
}
