using System.Windows.Controls;

namespace Ralrarex.Ui.Views;

/// <summary>
/// A pane of groups beside a page.
/// </summary>
public partial class GroupPaneView : UserControl
{
    public GroupPaneView()
    {
        InitializeComponent();
    }
}
