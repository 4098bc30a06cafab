/*
 * Code-behind for a WPF user control whose content is declared entirely in XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace Ralrarex.Plugins.AddOns.Connectivity.Groups.Flex
{
    /// <summary>
    /// Interaction logic for StoreAndRestoreGroupView.xaml
    /// </summary>
    public partial class StoreAndRestoreGroupView : UserControl
    {
        public StoreAndRestoreGroupView()
        {
            // Loads the XAML markup, so it must run before any named element is used.
            InitializeComponent();
        }
    }
}
