/*
 * WPF user control code-behind; its content comes from XAML markup.
 */
namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Tiles.Configuration
{
    using System.Windows.Controls;

    /// <summary>
    ///     Interaction logic for TileColorConfigurationView.xaml
    /// </summary>
    public partial class TileColorConfigurationView : UserControl
    {
        public TileColorConfigurationView()
        {
            // Loads the XAML content; named elements exist only after this.
            this.InitializeComponent();
        }
    }
}
