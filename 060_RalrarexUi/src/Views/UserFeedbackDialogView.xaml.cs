using System.Windows.Controls;

namespace Ralrarex.Ui.Views;

/// <summary>
/// A ticket to the support: its kind, priority, text and attachments.
/// </summary>
public partial class UserFeedbackDialogView : UserControl
{
    public UserFeedbackDialogView()
    {
        InitializeComponent();
    }
}
