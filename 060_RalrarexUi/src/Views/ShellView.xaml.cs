using MahApps.Metro.Controls;

namespace Ralrarex.Ui.Views;

/// <summary>
/// The main window: the active screen, the notifications and the account panes.
/// </summary>
public partial class ShellView : MetroWindow
{
    public ShellView()
    {
        InitializeComponent();
    }
}
