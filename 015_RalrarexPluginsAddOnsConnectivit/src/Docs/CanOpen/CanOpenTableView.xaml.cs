using System.Windows.Controls;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.CanOpen;

/// <summary>
/// Interaction logic for CanOpenTableView.xaml
/// </summary>
public partial class CanOpenTableView : UserControl
{
    public CanOpenTableView()
    {
        // Loads CanOpenTableView.xaml and assigns the fields for the controls named there.
        InitializeComponent();
    }
}
