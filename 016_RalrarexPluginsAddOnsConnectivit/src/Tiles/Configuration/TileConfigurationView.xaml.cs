/*
 * WPF user control whose layout lives in XAML.
 */
namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Tiles.Configuration
{
    using System.Windows.Controls;

    /// <summary>
    ///     Interaction logic for TileConfigurationView.xaml
    /// </summary>
    public partial class TileConfigurationView : UserControl
    {
        public TileConfigurationView()
        {
            // Keep first so XAML elements exist for any later constructor code.
            this.InitializeComponent();
        }
    }
}
