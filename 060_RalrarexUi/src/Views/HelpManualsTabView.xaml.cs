using System.Windows.Controls;

namespace Ralrarex.Ui.Views;

/// <summary>
/// The manuals, each with its thumbnail; a click opens it.
/// </summary>
public partial class HelpManualsTabView : UserControl
{
    public HelpManualsTabView()
    {
        InitializeComponent();
    }
}
