/*
 * WPF user control code-behind whose content and layout all come from its paired XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace Ralrarex.Plugins.AddOns.Connectivity.Groups
{
    /// <summary>
    /// Interaction logic for DeviceCreationGroup
    /// </summary>
    public partial class DeviceCreationGroupView : UserControl
    {
        public DeviceCreationGroupView()
        {
            // Loads the XAML markup and builds the control's visual tree.
            InitializeComponent();
        }
    }
}
