/*
 * Circular gauge indicator that the Indicator attributes register for the listed numeric primitive
 * types and for INumericReadOnlyIoddParameter. It adds no members, so its behavior and
 * configuration come from GaugeIndicatorViewModel.
 */
using System.ComponentModel;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicator;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.Shared;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.CircularGauge;

[Indicator(typeof(double), false)]
[Indicator(typeof(float), false)]
[Indicator(typeof(int), false)]
[Indicator(typeof(uint), false)]
[Indicator(typeof(short), false)]
[Indicator(typeof(ushort), false)]
[Indicator(typeof(long), false)]
[Indicator(typeof(ulong), false)]
[Indicator(typeof(byte), false)]
[Indicator(typeof(INumericReadOnlyIoddParameter), false)]
[DisplayName("Circular gauge indicator")]
public class CircularGaugeIndicatorViewModel : GaugeIndicatorViewModel
{
	#region Constructors

	public CircularGaugeIndicatorViewModel(IndicatorConstructionParameters parameters)
		: base(parameters)
	{
	}

	#endregion
}
