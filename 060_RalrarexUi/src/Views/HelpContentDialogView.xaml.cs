using System.Windows.Controls;

namespace Ralrarex.Ui.Views;

/// <summary>
/// The help dialog: videos, manuals and FAQ.
/// </summary>
public partial class HelpContentDialogView : UserControl
{
    public HelpContentDialogView()
    {
        InitializeComponent();
    }
}
