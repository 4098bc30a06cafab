using System.Windows.Controls;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.Can;

/// <summary>
/// Interaction logic for TraceJ1939DisplayView.xaml
/// </summary>
public partial class TraceJ1939DisplayView : UserControl
{
    public TraceJ1939DisplayView()
    {
        // Loads the layout from TraceJ1939DisplayView.xaml; named elements stay null until this
        // runs.
        InitializeComponent();
    }
}
