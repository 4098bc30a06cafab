namespace Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents
{
    /// <summary>
    /// Interaction logic for DeviceGroupTextView.xaml
    /// </summary>
    public partial class DeviceGroupTextView
    {
        public DeviceGroupTextView()
        {
            // Loads the label from the markup; the base type is also declared there.
            InitializeComponent();
        }
    }
}
