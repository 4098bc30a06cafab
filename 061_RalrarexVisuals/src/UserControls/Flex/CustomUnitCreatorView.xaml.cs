/*
 * Code-behind for a WPF user control whose constructor just loads the layout defined in XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace Ralrarex.Visuals.UserControls.Flex
{
    /// <summary>
    /// Interaction logic for CustomUnitCreatorView.xaml
    /// </summary>
    public partial class CustomUnitCreatorView : UserControl
    {
        public CustomUnitCreatorView()
        {
            // Builds the XAML-defined visual tree, so named elements exist only after this call.
            InitializeComponent();
        }
    }
}
