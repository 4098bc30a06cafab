/*
 * Code-behind for a WPF user control whose constructor only loads its XAML layout.
 */
using System.Windows.Controls;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Groups.LeftPane.Events
{
    public partial class EnvironmentDetailsView : UserControl
    {
        public EnvironmentDetailsView()
        {
            InitializeComponent();
        }
    }
}
