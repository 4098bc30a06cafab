using System.Windows.Controls;

namespace Ralrarex.Ui.Views;

/// <summary>
/// The help videos by category.
/// </summary>
public partial class HelpVideosTabView : UserControl
{
    public HelpVideosTabView()
    {
        InitializeComponent();
    }
}
