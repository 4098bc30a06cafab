/*
 * Code-behind for the common configuration view of the boolean state indicator; its constructor
 * only loads the XAML content.
 */
using System.Windows;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.BooleanStateIndicator;

/// <summary>
///     Interaction logic for BooleanStateIndicatorCommonConfigurationView.xaml
/// </summary>
public partial class BooleanStateIndicatorCommonConfigurationView
{
	public BooleanStateIndicatorCommonConfigurationView()
	{
		InitializeComponent();
	}
}
