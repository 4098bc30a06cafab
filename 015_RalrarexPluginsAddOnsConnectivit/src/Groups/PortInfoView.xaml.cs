namespace Ralrarex.Plugins.AddOns.Connectivity.Groups
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for PortInfoView.xaml.
    /// </summary>
    public partial class PortInfoView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PortInfoView"/> class.
        /// </summary>
        public PortInfoView()
        {
            // Loads PortInfoView.xaml; its named elements are null before this call, so keep it
            // first.
            this.InitializeComponent();
        }
    }
}
