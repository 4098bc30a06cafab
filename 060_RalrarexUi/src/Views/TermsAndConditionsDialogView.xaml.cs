using MahApps.Metro.Controls;

namespace Ralrarex.Ui.Views;

/// <summary>
/// The terms shown at start: accept to go on, or exit.
/// </summary>
public partial class TermsAndConditionsDialogView : MetroWindow
{
    public TermsAndConditionsDialogView()
    {
        InitializeComponent();
    }
}
