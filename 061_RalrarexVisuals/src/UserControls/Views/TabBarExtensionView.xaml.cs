/*
 * Code-behind that only loads the XAML layout of this tab-bar extension.
 */
namespace Ralrarex.Visuals.UserControls.Views
{
    public partial class TabBarExtensionView
    {
        public TabBarExtensionView()
        {
            InitializeComponent();
        }
    }
}
