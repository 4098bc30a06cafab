namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.ToggleSwitchIndicator {
    using System.Windows.Controls;

    /// <summary>
    /// ToggleSwitchIndicatorCommonConfigurationView
    /// </summary>
    public partial class ToggleSwitchIndicatorCommonConfigurationView : UserControl {

        public ToggleSwitchIndicatorCommonConfigurationView() {
            InitializeComponent();
        }
    }
}
