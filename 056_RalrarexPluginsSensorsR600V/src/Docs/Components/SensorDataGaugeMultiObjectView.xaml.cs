/*
 * Code-behind for a WPF user control; its constructor only loads the paired XAML.
 */
using System.Windows.Controls;

namespace Ralrarex.Plugins.Sensors.R600V.Docs.Components;

public partial class SensorDataGaugeMultiObjectView : UserControl
{
	public SensorDataGaugeMultiObjectView()
	{
		this.InitializeComponent();
	}
}
