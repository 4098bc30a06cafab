/*
 * Code-behind whose constructor only loads the view's XAML markup.
 */
using System.Windows;

namespace Ralrarex.Visuals.UserControls.IoLink.Views
{
    public partial class TestIoddSelectorView
    {
        public TestIoddSelectorView()
        {
            InitializeComponent();
        }
    }
}
