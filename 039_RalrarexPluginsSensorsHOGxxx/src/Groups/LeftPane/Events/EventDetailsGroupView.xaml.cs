/*
 * Code-behind for the event details group view, whose constructor just builds its markup-defined
 * layout.
 */
namespace Ralrarex.Plugins.Sensors.HOGxxx.Groups.LeftPane.Events;

public partial class EventDetailsGroupView
{
	public EventDetailsGroupView()
	{
		this.InitializeComponent();
	}
}
