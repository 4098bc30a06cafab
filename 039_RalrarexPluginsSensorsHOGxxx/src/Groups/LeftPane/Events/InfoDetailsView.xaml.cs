/*
 * Code-behind for the info details view, whose constructor just builds its markup-defined layout.
 */
namespace Ralrarex.Plugins.Sensors.HOGxxx.Groups.LeftPane.Events;

public partial class InfoDetailsView
{
	public InfoDetailsView()
	{
		this.InitializeComponent();
	}
}
