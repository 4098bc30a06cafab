using System.Windows.Controls;

namespace Ralrarex.Ui.Views;

/// <summary>
/// The details of one notification.
/// </summary>
public partial class NotificationInfoView : UserControl
{
    public NotificationInfoView()
    {
        InitializeComponent();
    }
}
