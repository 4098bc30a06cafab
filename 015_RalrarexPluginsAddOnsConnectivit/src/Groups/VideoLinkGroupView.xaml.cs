namespace Ralrarex.Plugins.AddOns.Connectivity.Groups
{
    /// <summary>
    /// Interaction logic for VideoLinkGroupView.xaml
    /// </summary>
    public partial class VideoLinkGroupView
    {
        public VideoLinkGroupView()
        {
            // Loads the compiled XAML layout; skipping it leaves the panel blank.
            InitializeComponent();
        }
    }
}
