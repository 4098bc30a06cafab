/*
 * Code-behind for a XAML view whose only logic is loading that markup.
 */
namespace Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents
{
    /// <summary>
    /// Interaction logic for DeviceGroupTextAndToggleSwitchView.xaml
    /// </summary>
    public partial class DeviceGroupTextAndToggleSwitchView
    {
        public DeviceGroupTextAndToggleSwitchView()
        {
            // Named elements declared in the XAML stay null until this call returns.
            InitializeComponent();
        }
    }
}
