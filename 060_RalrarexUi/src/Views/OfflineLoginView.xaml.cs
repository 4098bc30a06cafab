using MahApps.Metro.Controls;

namespace Ralrarex.Ui.Views;

/// <summary>
/// Sign-in with an offline login of this machine.
/// </summary>
public partial class OfflineLoginView : MetroWindow
{
    public OfflineLoginView()
    {
        InitializeComponent();
    }
}
