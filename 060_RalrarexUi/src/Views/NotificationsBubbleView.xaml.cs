using System.Windows.Controls;

namespace Ralrarex.Ui.Views;

/// <summary>
/// The count of the unread notifications.
/// </summary>
public partial class NotificationsBubbleView : UserControl
{
    public NotificationsBubbleView()
    {
        InitializeComponent();
    }
}
