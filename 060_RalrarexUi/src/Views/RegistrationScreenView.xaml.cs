using System.Windows.Controls;

namespace Ralrarex.Ui.Views;

/// <summary>
/// The registration of a new account.
/// </summary>
public partial class RegistrationScreenView : UserControl
{
    public RegistrationScreenView()
    {
        InitializeComponent();
    }
}
