using System.Windows.Controls;

namespace Ralrarex.Plugins.Sensors.CleverLevel.TeachBox;

/// <summary>
/// Interaction logic for CleverLevelTeachBoxView.xaml
/// </summary>
public partial class CleverLevelTeachBoxView : UserControl
{
	/// <summary>
	/// Loads the markup, which holds only an empty grid.
	/// </summary>
	public CleverLevelTeachBoxView()
	{
		InitializeComponent();
	}
}
