using System.Windows.Controls;

namespace Ralrarex.Ui.Views;

/// <summary>
/// A newer version is available.
/// </summary>
public partial class UpdateDialogView : UserControl
{
    public UpdateDialogView()
    {
        InitializeComponent();
    }
}
