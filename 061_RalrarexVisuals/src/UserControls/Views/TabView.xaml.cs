/*
 * Code-behind that only loads the XAML layout of a single tab.
 */
namespace Ralrarex.Visuals.UserControls.Views
{
    public partial class TabView
    {
        public TabView()
        {
            InitializeComponent();
        }
    }
}
