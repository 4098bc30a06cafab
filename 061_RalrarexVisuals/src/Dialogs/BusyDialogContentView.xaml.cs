using System.Windows.Controls;

namespace Ralrarex.Visuals.Dialogs;

/// <summary>
/// View of <see cref="BusyDialogContentViewModel"/>: a running progress bar inside the dialog.
/// </summary>
public partial class BusyDialogContentView : UserControl
{
    public BusyDialogContentView()
    {
        InitializeComponent();
    }
}
