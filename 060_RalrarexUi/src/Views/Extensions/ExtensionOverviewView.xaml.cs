using System.Windows.Controls;

namespace Ralrarex.Ui.Views.Extensions;

/// <summary>
/// The extensions, each with its description, registration or module.
/// </summary>
public partial class ExtensionOverviewView : UserControl
{
    public ExtensionOverviewView()
    {
        InitializeComponent();
    }
}
