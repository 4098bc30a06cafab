using System.Windows.Controls;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.CanOpen;

/// <summary>
/// Interaction logic for CanOpenTraceDocView.xaml
/// </summary>
public partial class CanOpenTraceDocView : UserControl
{
    public CanOpenTraceDocView()
    {
        // Must run before anything reads the named elements of CanOpenTraceDocView.xaml.
        InitializeComponent();
    }
}
