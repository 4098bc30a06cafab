/*
 * Code-behind for a WPF user control whose content is built from its XAML at construction.
 */
using System.Windows.Controls;

namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels.TeachBox;

public partial class TeachBoxView : UserControl
{
	public TeachBoxView()
	{
		InitializeComponent();
	}
}
