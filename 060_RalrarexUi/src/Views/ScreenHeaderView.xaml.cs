using System.Windows.Controls;

namespace Ralrarex.Ui.Views;

/// <summary>
/// The title bar of a full-window screen.
/// </summary>
public partial class ScreenHeaderView : UserControl
{
    public ScreenHeaderView()
    {
        InitializeComponent();
    }
}
