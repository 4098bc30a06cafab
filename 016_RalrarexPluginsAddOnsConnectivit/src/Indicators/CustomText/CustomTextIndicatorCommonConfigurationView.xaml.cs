namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.CustomText
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for CustomTextIndicatorCommonConfigurationView.xaml
    /// </summary>
    public partial class CustomTextIndicatorCommonConfigurationView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CustomTextIndicatorCommonConfigurationView"/> class.
        /// </summary>
        public CustomTextIndicatorCommonConfigurationView()
        {
            // Assigns TextEdit from the XAML; it is null until this call returns, so read it only
            // afterward.
            InitializeComponent();
        }
    }
}
