/*
 * Code-behind for the PDO configurator view; the constructor only builds the controls declared in
 * its XAML.
 */
using System.Windows.Controls;
namespace Ralrarex.Visuals.UserControls.CanOpen
{
    /// <summary>
    /// Interaction logic for PdoConfiguratorView.xaml
    /// </summary>
    public partial class PdoConfiguratorView : UserControl
    {
        public PdoConfiguratorView()
        {
            InitializeComponent();
        }
    }
}
