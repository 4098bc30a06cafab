using System.Windows.Controls;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.Can;

/// <summary>
/// Interaction logic for TraceRawDisplayView.xaml
/// </summary>
public partial class TraceRawDisplayView : UserControl
{
    public TraceRawDisplayView()
    {
        // Builds the tree declared in TraceRawDisplayView.xaml, so code using named elements must
        // follow this call.
        InitializeComponent();
    }
}
