/*
 * Code-behind whose only work is loading its markup-defined interface on construction.
 */
namespace Ralrarex.Plugins.AddOns.Connectivity.Groups.J1939;

public partial class J1939InfoView
{
   public J1939InfoView() => InitializeComponent();
}
