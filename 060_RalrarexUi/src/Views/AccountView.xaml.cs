using System.Windows.Controls;

namespace Ralrarex.Ui.Views;

/// <summary>
/// The signed-in account: log out or delete it.
/// </summary>
public partial class AccountView : UserControl
{
    public AccountView()
    {
        InitializeComponent();
    }
}
