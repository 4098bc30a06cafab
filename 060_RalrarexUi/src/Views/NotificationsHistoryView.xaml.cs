using System.Windows.Controls;

namespace Ralrarex.Ui.Views;

/// <summary>
/// The notifications, newest first, filtered by kind.
/// </summary>
public partial class NotificationsHistoryView : UserControl
{
    public NotificationsHistoryView()
    {
        InitializeComponent();
    }
}
