/*
 * Code-behind for a WPF user control, which only loads its XAML layout.
 */
using System.Windows.Controls;

namespace Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents
{
    public partial class DeviceGroupTextAndTextBlockParameterView : UserControl
    {
        public DeviceGroupTextAndTextBlockParameterView()
        {
            InitializeComponent();
        }
    }
}
