/*
 * Code-behind for the boolean state indicator view, linked to BooleanStateIndicatorViewModel by
 * the IndicatorView attribute; it only loads its XAML.
 */
using System.Windows;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicator;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.BooleanStateIndicator;

[IndicatorView(typeof(BooleanStateIndicatorViewModel))]
public partial class BooleanStateIndicatorView
{
	public BooleanStateIndicatorView()
	{
		InitializeComponent();
	}
}
