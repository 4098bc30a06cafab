/*
 * Code-behind for the circular gauge view, linked to CircularGaugeIndicatorViewModel by the
 * IndicatorView attribute; it only loads its XAML.
 */
using System.Windows;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicator;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.CircularGauge;

/// <summary>
///     Interaction logic for CircularGaugeIndicatorView.xaml
/// </summary>
[IndicatorView(typeof(CircularGaugeIndicatorViewModel))]
public partial class CircularGaugeIndicatorView
{
	public CircularGaugeIndicatorView()
	{
		InitializeComponent();
	}
}
