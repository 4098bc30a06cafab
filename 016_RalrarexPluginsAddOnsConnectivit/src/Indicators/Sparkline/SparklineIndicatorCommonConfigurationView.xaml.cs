/*
 * WPF user control that adds no logic to its base class; its whole layout comes from the paired
 * XAML.
 */
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.Sparkline;
using System.Windows.Controls;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.Sparkline
{
    public partial class SparklineIndicatorCommonConfigurationView : UserControl
    {

        #region Constructor

        public SparklineIndicatorCommonConfigurationView()
        {
            // Loads the XAML-declared elements, so none of them exist before this call.
            InitializeComponent();
        }
        #endregion
    }
}
