namespace Ralrarex.Plugins.AddOns.Connectivity.Groups
{
    /// <summary>
    /// Interaction logic for TopologyEmptyPortsGroupView.xaml
    /// </summary>
    public partial class TopologyEmptyPortsGroupView
    {
        public TopologyEmptyPortsGroupView()
        {
            // Loads the compiled XAML layout; skipping it leaves the panel blank.
            InitializeComponent();
        }
    }
}
