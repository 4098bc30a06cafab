using System.Windows.Controls;

namespace Ralrarex.Ui.Views;

/// <summary>
/// The about dialog: its tabs and the selected one.
/// </summary>
public partial class AboutBoxDialogView : UserControl
{
    public AboutBoxDialogView()
    {
        InitializeComponent();
    }
}
