namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicator {
    using System.Windows.Controls;

    /// <summary>
    /// IndicatorConfigurationView
    /// </summary>
    public partial class IndicatorConfigurationView : UserControl {
    }
}
