/*
 * Code-behind for a WPF user control whose layout lives in XAML.
 */
using System.Windows.Controls;

namespace Ralrarex.Plugins.Sensors.R600V.Docs.Components;

public partial class SensorDataGaugeGroundAndCanopyView : UserControl
{
	public SensorDataGaugeGroundAndCanopyView()
	{
		this.InitializeComponent();
	}
}
