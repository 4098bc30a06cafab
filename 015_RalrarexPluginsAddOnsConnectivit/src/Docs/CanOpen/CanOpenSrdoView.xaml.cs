using System.Windows.Controls;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.CanOpen;

/// <summary>
/// Interaction logic for CanOpenSrdoView.xaml
/// </summary>
public partial class CanOpenSrdoView : UserControl
{
    public CanOpenSrdoView()
    {
        // This partial class must match x:Class in CanOpenSrdoView.xaml, or this call won't
        // compile.
        InitializeComponent();
    }
}
