/*
 * Code-behind for a WPF user control whose constructor only loads its XAML-defined content through
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.Shared
{
    /// <summary>
    ///     Interaction logic for ScaleConfigurationView.xaml
    /// </summary>
    public partial class ScaleConfigurationView : UserControl
    {
        public ScaleConfigurationView()
        {
            InitializeComponent();
        }
    }
}
