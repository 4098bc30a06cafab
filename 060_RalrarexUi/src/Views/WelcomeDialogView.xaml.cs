using System.Windows.Controls;

namespace Ralrarex.Ui.Views;

/// <summary>
/// The welcome after the first login, with the introduction video.
/// </summary>
public partial class WelcomeDialogView : UserControl
{
    public WelcomeDialogView()
    {
        InitializeComponent();
    }
}
