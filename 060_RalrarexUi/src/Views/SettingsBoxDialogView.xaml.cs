using System.Windows.Controls;

namespace Ralrarex.Ui.Views;

/// <summary>
/// The settings: customization and plugins.
/// </summary>
public partial class SettingsBoxDialogView : UserControl
{
    public SettingsBoxDialogView()
    {
        InitializeComponent();
    }
}
