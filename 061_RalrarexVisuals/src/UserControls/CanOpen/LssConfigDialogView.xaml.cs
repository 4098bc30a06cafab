/*
 * Code-behind for the LSS configuration dialog view; its constructor only builds the controls
 * declared in XAML.
 */
using System.Windows.Controls;
namespace Ralrarex.Visuals.UserControls.CanOpen
{
    /// <summary>
    /// Interaction logic for LssConfigDialogView.xaml
    /// </summary>
    public partial class LssConfigDialogView : UserControl
    {
        public LssConfigDialogView()
        {
            InitializeComponent();
        }
    }
}
