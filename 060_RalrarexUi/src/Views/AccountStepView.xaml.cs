using System.Windows.Controls;

namespace Ralrarex.Ui.Views;

/// <summary>
/// The account step of a registration.
/// </summary>
public partial class AccountStepView : UserControl
{
    public AccountStepView()
    {
        InitializeComponent();
    }
}
