/*
 * WPF user control code-behind with no logic beyond InitializeComponent, which builds its elements
 * from XAML.
 */
using System.Windows.Controls;

namespace Ralrarex.Visuals.SensorPlugin.Docs.ElementaryComponents.DetailedDeviceStatus
{
  public partial class DetailedDeviceStatusView : UserControl
  {
    public DetailedDeviceStatusView() => InitializeComponent();
  }
}
