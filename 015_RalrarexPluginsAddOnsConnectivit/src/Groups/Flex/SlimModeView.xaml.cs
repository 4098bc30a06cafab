/*
 * WPF user control code-behind; its layout and content come from the paired XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace Ralrarex.Plugins.AddOns.Connectivity.Groups.Flex
{
    /// <summary>
    /// Interaction logic for SlimModeView.xaml
    /// </summary>
    public partial class SlimModeView : UserControl
    {
        public SlimModeView()
        {
            // Named XAML elements stay null until this call loads the markup.
            InitializeComponent();
        }
    }
}
