/*
 * Makes a linear gauge indicator available for the built-in numeric types and for
 * INumericReadOnlyIoddParameter sources. All behaviour comes from GaugeIndicatorViewModel; this
 * class adds only the attribute list and a constructor that passes its parameters on.
 */
using System.ComponentModel;
using Ralrarex.Common.EventHandling;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicator;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.BooleanStateIndicator;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.Numeric;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.Shared;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.Shared.SignalMetaData;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Resources;
using Ralrarex.Visuals.UserControls.ViewModels;
using JetBrains.Annotations;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.LinearGauge;

/// <summary>
/// Every attribute here passes false as the second argument. NumericIndicatorViewModel passes false
/// only for the IODD parameter type, so the two lists differ on that flag for the plain numeric
/// types.
/// </summary>
[Indicator(typeof(double), false)]
[Indicator(typeof(float), false)]
[Indicator(typeof(int), false)]
[Indicator(typeof(uint), false)]
[Indicator(typeof(short), false)]
[Indicator(typeof(ushort), false)]
[Indicator(typeof(long), false)]
[Indicator(typeof(ulong), false)]
[Indicator(typeof(byte),  false)]
[Indicator(typeof(INumericReadOnlyIoddParameter), false)]
[DisplayName("Linear gauge indicator")]
public class LinearGaugeIndicatorViewModel : GaugeIndicatorViewModel
{
    public LinearGaugeIndicatorViewModel(IndicatorConstructionParameters parameters) : base(parameters)
    {
    }
}
