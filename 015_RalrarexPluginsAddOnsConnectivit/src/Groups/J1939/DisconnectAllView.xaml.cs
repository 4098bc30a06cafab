/*
 * Code-behind whose only job is loading its XAML-defined layout on construction.
 */
namespace Ralrarex.Plugins.AddOns.Connectivity.Groups.J1939;

public partial class DisconnectAllView
{
   public DisconnectAllView() => InitializeComponent();
}
