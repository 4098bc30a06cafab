/*
 * Code-behind for a XAML view whose constructor only loads its markup through InitializeComponent.
 */
namespace Ralrarex.Plugins.Sensors.H501xx.Groups.RightPane.OneColumnState;

public partial class DeviceGroupOneColumnStateIndicatorView {
    public DeviceGroupOneColumnStateIndicatorView() {
        this.InitializeComponent();
    }
}
