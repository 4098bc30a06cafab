/*
 * WPF user control whose content comes entirely from its XAML markup; the code adds no behaviour.
 */
using System.Windows.Controls;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.IoddParameter
{
    public partial class NumericReadOnlyIoddParameterIndicatorCommonConfigurationView : UserControl
    {
        /// <summary>
        /// InitializeComponent builds the XAML-defined elements, so they exist only after this
        /// constructor runs.
        /// </summary>
        public NumericReadOnlyIoddParameterIndicatorCommonConfigurationView() => InitializeComponent();
    }
}
