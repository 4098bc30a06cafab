namespace Ralrarex.Plugins.AddOns.Connectivity.Groups
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for SensorInfoView.xaml.
    /// </summary>
    public partial class SensorInfoView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SensorInfoView"/> class.
        /// </summary>
        public SensorInfoView()
        {
            // Loads SensorInfoView.xaml; without this call the panel shows nothing and named
            // elements stay null.
            this.InitializeComponent();
        }
    }
}
