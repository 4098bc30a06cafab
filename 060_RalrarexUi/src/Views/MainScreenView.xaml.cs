using System.Windows.Controls;

namespace Ralrarex.Ui.Views;

/// <summary>
/// The main screen: the module sidebar, the item selector, the page list and the active page.
/// </summary>
public partial class MainScreenView : UserControl
{
    public MainScreenView()
    {
        InitializeComponent();
    }
}
