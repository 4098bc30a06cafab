using System.Windows.Controls;

namespace Ralrarex.Ui.Views;

/// <summary>
/// The request for an offline account, saved as a file for the support.
/// </summary>
public partial class OfflineAccountRequestScreenView : UserControl
{
    public OfflineAccountRequestScreenView()
    {
        InitializeComponent();
    }
}
