/*
 * WPF user control code-behind whose only logic is loading its markup.
 */
using System.Windows.Controls;

namespace Ralrarex.Visuals.SensorPlugin.Groups
{
    public partial class DeviceGroupBaseView : UserControl
    {
        public DeviceGroupBaseView()
        {
            InitializeComponent();
        }
    }
}
