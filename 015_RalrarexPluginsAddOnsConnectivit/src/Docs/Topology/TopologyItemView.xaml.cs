/*
 * WPF user control whose constructor only loads its XAML-defined layout.
 */
using System.Windows.Controls;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.Topology;

public partial class TopologyItemView : UserControl
{
    public TopologyItemView()
    {
        // Named XAML elements stay null until this call runs.
        InitializeComponent();
    }
}
