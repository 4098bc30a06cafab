/*
 * Code-behind that only loads the XAML layout of a sidebar item.
 */
namespace Ralrarex.Visuals.UserControls.Views
{
    public partial class SideBarItemView
    {
        public SideBarItemView()
        {
            InitializeComponent();
        }
    }
}
