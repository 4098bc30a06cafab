namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.ToggleSwitchIndicator {
    using System.Windows.Controls;

    /// <summary>
    /// ToggleSwitchIndicatorView
    /// </summary>
    public partial class ToggleSwitchIndicatorView : UserControl {

        public ToggleSwitchIndicatorView() {
            InitializeComponent();
        }
    }
}
