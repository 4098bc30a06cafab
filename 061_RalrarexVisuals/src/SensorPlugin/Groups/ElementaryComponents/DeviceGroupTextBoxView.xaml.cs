namespace Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents
{
    /// <summary>
    /// Interaction logic for DeviceGroupTextBoxView.xaml
    /// </summary>
    public partial class DeviceGroupTextBoxView
    {
        public DeviceGroupTextBoxView()
        {
            // Named elements and bindings from the markup exist only after this call.
            InitializeComponent();
        }
    }
}
