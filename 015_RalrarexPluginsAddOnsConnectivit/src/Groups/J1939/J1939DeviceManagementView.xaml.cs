/*
 * Code-behind with no logic beyond building its XAML-declared controls when created.
 */
namespace Ralrarex.Plugins.AddOns.Connectivity.Groups.J1939;

public partial class J1939DeviceManagementView
{
   public J1939DeviceManagementView() => InitializeComponent();
}
