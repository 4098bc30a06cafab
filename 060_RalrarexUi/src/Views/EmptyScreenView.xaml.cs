using System.Windows.Controls;

namespace Ralrarex.Ui.Views;

/// <summary>
/// View of the screen with no content: nothing.
/// </summary>
public partial class EmptyScreenView : UserControl
{
    public EmptyScreenView()
    {
        InitializeComponent();
    }
}
