using System.Windows.Controls;

namespace Ralrarex.Ui.Views;

/// <summary>
/// The plugins, each switched on or off (from the next start on).
/// </summary>
public partial class PluginScreenView : UserControl
{
    public PluginScreenView()
    {
        InitializeComponent();
    }
}
