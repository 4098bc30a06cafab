/*
 * A WPF user control whose visual content comes entirely from its XAML markup.
 */
namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.Topology {
    
    
    /// <summary>
    /// TopologyDiagramView
    /// </summary>
    public partial class TopologyDiagramView : System.Windows.Controls.UserControl {
        
        public TopologyDiagramView() {
            // Builds the elements declared in XAML; they exist only after this call returns.
            this.InitializeComponent();
        }
    }
}
