/*
 * Code-behind for the three-column grid view; the constructor only loads its XAML-defined content.
 */
namespace Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents
{
    /// <summary>
    /// Interaction logic for DeviceGroupThreeColumnGridView.xaml
    /// </summary>
    public partial class DeviceGroupThreeColumnGridView
    {
        public DeviceGroupThreeColumnGridView()
        {
            InitializeComponent();
        }
    }
}
