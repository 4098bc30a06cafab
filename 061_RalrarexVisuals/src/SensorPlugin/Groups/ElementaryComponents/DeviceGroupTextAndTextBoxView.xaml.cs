/*
 * Code-behind whose constructor only loads the view's XAML-defined layout.
 */
namespace Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents
{
    /// <summary>
    /// Interaction logic for DeviceGroupTextAndTextBoxView.xaml
    /// </summary>
    public partial class DeviceGroupTextAndTextBoxView
    {
        public DeviceGroupTextAndTextBoxView()
        {
            // Must run before any named element from the markup is used.
            InitializeComponent();
        }
    }
}
