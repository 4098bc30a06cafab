/*
 * Code-behind for the position details view, whose constructor just builds its markup-defined
 * layout.
 */
namespace Ralrarex.Plugins.Sensors.HOGxxx.Groups.LeftPane.Events;

public partial class PositionDetailsView
{
	public PositionDetailsView()
	{
		this.InitializeComponent();
	}
}
