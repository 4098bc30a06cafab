using System.Windows.Controls;

namespace Ralrarex.Ui.Views;

/// <summary>
/// Name, version and maker of the program, the update check and the log settings.
/// </summary>
public partial class SoftwareInfoView : UserControl
{
    public SoftwareInfoView()
    {
        InitializeComponent();
    }
}
