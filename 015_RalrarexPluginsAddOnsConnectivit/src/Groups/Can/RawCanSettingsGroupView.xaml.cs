/*
 * Code-behind for the raw CAN settings group view, whose constructor only loads the XAML-defined
 * layout through InitializeComponent.
 */
using System.Windows.Controls;

namespace Ralrarex.Plugins.AddOns.Connectivity.Groups.Can
{
    /// <summary>
    /// Interaction logic for RawCanSettingsGroupView.xaml.
    /// </summary>
    public partial class RawCanSettingsGroupView : UserControl
    {
        public RawCanSettingsGroupView()
        {
            InitializeComponent();
        }
    }
}
