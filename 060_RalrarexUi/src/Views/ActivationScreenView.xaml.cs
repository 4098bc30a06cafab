using System.Windows.Controls;

namespace Ralrarex.Ui.Views;

/// <summary>
/// The activation of an account with its key.
/// </summary>
public partial class ActivationScreenView : UserControl
{
    public ActivationScreenView()
    {
        InitializeComponent();
    }
}
