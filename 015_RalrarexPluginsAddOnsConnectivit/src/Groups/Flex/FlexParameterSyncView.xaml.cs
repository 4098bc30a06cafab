using System.Windows.Controls;

namespace Ralrarex.Plugins.AddOns.Connectivity.Groups.Flex;

/// <summary>
/// Interaction logic for FlexParameterSyncView.xaml
/// </summary>
public partial class FlexParameterSyncView : UserControl
{
    public FlexParameterSyncView()
    {
        // Loads the markup content; without it the view renders nothing.
        InitializeComponent();
    }
}
