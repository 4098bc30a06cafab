/*
 * Checkbox indicator for bool, nullable bool, PdoBool, nullable PdoBool and
 * IBooleanReadOnlyIoddParameter sources; all behavior comes from BooleanSignalIndicatorBase, with
 * an empty configuration.
 */
using System.ComponentModel;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicator;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.Shared;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.CheckBox;

[Indicator(typeof(bool), false)]
[Indicator(typeof(bool?), false)]
[Indicator(typeof(PdoBool), false)]
[Indicator(typeof(PdoBool?), false)]
[Indicator(typeof(IBooleanReadOnlyIoddParameter), false)]
[DisplayName("Checkbox indicator")]
public class CheckBoxIndicatorViewModel : BooleanSignalIndicatorBase<EmptyIndicatorConfigurationViewModel>
{
	#region Constructors

	public CheckBoxIndicatorViewModel(IndicatorConstructionParameters parameters) : base(parameters)
	{
	}

	#endregion
}
