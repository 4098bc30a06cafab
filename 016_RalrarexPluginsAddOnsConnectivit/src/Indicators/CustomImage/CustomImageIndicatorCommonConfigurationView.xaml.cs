namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.CustomImage
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for CustomImageIndicatorCommonConfigurationView.xaml
    /// </summary>
    public partial class CustomImageIndicatorCommonConfigurationView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CustomImageIndicatorCommonConfigurationView"/> class.
        /// </summary>
        public CustomImageIndicatorCommonConfigurationView()
        {
            // Assigns SelectImageButton from the XAML; it stays null until this call returns, so
            // wire it afterward.
            InitializeComponent();
        }
    }
}
