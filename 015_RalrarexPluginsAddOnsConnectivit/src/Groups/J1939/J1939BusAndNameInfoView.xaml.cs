/*
 * Partial code-behind whose constructor only builds the controls declared in its markup.
 */
namespace Ralrarex.Plugins.AddOns.Connectivity.Groups.J1939;

public partial class J1939BusAndNameInfoView
{
   public J1939BusAndNameInfoView() => InitializeComponent();
}
