using System.Windows.Controls;

namespace Ralrarex.Ui.Views;

/// <summary>
/// A page: its tab bar, the groups left and right, and the active document.
/// </summary>
public partial class PageView : UserControl
{
    public PageView()
    {
        InitializeComponent();
    }
}
