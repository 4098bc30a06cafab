/*
 * Code-behind that only loads its markup-declared controls when the view is constructed.
 */
namespace Ralrarex.Plugins.AddOns.Connectivity.Groups.J1939;

public partial class J1939ParameterSyncView
{
   public J1939ParameterSyncView() => InitializeComponent();
}
