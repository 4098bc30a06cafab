namespace Ralrarex.Plugins.AddOns.Connectivity.Groups
{
    /// <summary>
    /// Interaction logic for TopologyLayoutGroupView.xaml
    /// </summary>
    public partial class TopologyLayoutGroupView
    {
        public TopologyLayoutGroupView()
        {
            // Loads the compiled XAML layout; skipping it leaves the panel blank.
            InitializeComponent();
        }
    }
}
