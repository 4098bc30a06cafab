using System.Windows.Controls;

namespace Ralrarex.Ui.Views;

/// <summary>
/// No connection: the check of the connection repeats until it is back.
/// </summary>
public partial class OfflineScreenView : UserControl
{
    public OfflineScreenView()
    {
        InitializeComponent();
    }
}
