/*
 * Shows a boolean source value as text and as a colored brush. Incoming values pass through
 * ValueHandler into Value and DisplayValue. One distributor watches this object's Value and
 * another watches the common configuration's colors, and both call UpdateStateBrush to choose the
 * true or false brush. The configuration watcher is rebuilt on every configuration change, and
 * both watchers are disposed with the view model.
 */
using System;
using System.ComponentModel;
using System.Windows.Media;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicator;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources;
using Ralrarex.Common.EventHandling;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.BooleanStateIndicator;

[Indicator(typeof(bool), true)]
[Indicator(typeof(IBooleanReadOnlyIoddParameter), false)]
[DisplayName("Boolean state indicator")]
public class BooleanStateIndicatorViewModel : IndicatorViewModel<object, BooleanStateIndicatorConfigurationViewModel>
{
	#region Fields

	private readonly PropertyChangedDistributor _stateBrushUpdater;
	private PropertyChangedDistributor _configTracker;
	private string _displayValue;
	private Brush _stateBrush;
	private bool _value;

	#endregion

	#region Properties

	public Brush StateBrush
	{
		get => _stateBrush;
		set => Set(ref _stateBrush, value);
	}

	public bool Value
	{
		get => _value;
		set => Set(ref _value, value);
	}

	public string DisplayValue
	{
		get => _displayValue;
		set => Set(ref _displayValue, value);
	}

	#endregion

	#region Constructors

	public BooleanStateIndicatorViewModel(IndicatorConstructionParameters parameters) : base(parameters)
	{
		_stateBrushUpdater = new(this);
		// Only Value changes on this object recompute the brush; DisplayValue and StateBrush
		// changes do not.
		_stateBrushUpdater.Add(nameof(Value), UpdateStateBrush);
	}

	#endregion

	#region Methods

	public override void Dispose()
	{
		base.Dispose();
		_stateBrushUpdater.Dispose();
		_configTracker?.Dispose();
	}

	protected override void OnSourceValueChanged(bool valueChanged)
	{
		// When the source reports no change in value, Value and DisplayValue stay as they are.
		if (!valueChanged)
			return;

		DisplayValue = ValueHandler.HandleBoolValueAndGetDisplayString(Content, v => Value = v);
	}

	protected override void OnConfigurationChanged()
	{
		base.OnConfigurationChanged();

		// The previous watcher is disposed before a new one is attached to the current
		// CommonConfiguration object.
		_configTracker?.Dispose();

		_configTracker = new(Configuration.CommonConfiguration);
		// These data field names match the common configuration's property names, so its change
		// notifications reach UpdateStateBrush.
		_configTracker.Add(nameof(BooleanStateIndicatorConfigurationData.FalseStateBrush), UpdateStateBrush);
		_configTracker.Add(nameof(BooleanStateIndicatorConfigurationData.TrueStateBrush), UpdateStateBrush);

		// Applies the new colors at once instead of waiting for the next change to Value.
		UpdateStateBrush();
	}

	private void UpdateStateBrush()
	{
		// For example, Value false with default settings gives FalseStateBrush, which is RedBrush.
		if (Value)
			StateBrush = Configuration.CommonConfiguration.TrueStateBrush;
		else
			StateBrush = Configuration.CommonConfiguration.FalseStateBrush;
	}

	#endregion
}
