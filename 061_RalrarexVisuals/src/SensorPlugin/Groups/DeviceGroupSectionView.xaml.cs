/*
 * Code-behind for the section view; the constructor only loads the XAML-defined content.
 */
namespace Ralrarex.Visuals.SensorPlugin.Groups
{
    /// <summary>
    /// Interaktionslogik für DeviceGroupSectionView.xaml
    /// </summary>
    public partial class DeviceGroupSectionView
    {
        public DeviceGroupSectionView()
        {
            InitializeComponent();
        }
    }
}
