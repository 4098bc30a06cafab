/*
 * Code-behind that only loads the XAML layout of this radio box.
 */
namespace Ralrarex.Visuals.UserControls.Views
{
    public partial class RadioBoxView
    {
        public RadioBoxView()
        {
            InitializeComponent();
        }
    }
}
