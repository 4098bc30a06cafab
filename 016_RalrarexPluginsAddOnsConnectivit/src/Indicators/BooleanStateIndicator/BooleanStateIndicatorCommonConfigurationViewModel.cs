/*
 * Edits the true and false state colors of a boolean state indicator and keeps them as brush
 * strings in a configuration data object shared with its owner. The constructor loads the standard
 * brush list first and then replaces colors still at the default marker with green and red. The
 * getters parse the stored string and swap in an equal brush from that list. FillPersistentData
 * copies the two strings out, and ReadPersistentData copies them in and then raises change
 * notifications.
 */
using System.Collections.Generic;
using System.Windows.Media;
using Caliburn.Micro;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicator;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Resources;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Utils;
using Ralrarex.Common.Persistance;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.BooleanStateIndicator;

public class BooleanStateIndicatorCommonConfigurationViewModel : IndicatorSubConfigurationItemBase
{
	#region Fields

	private readonly IDashboardColors _dashboardColors;
	private readonly BooleanStateIndicatorConfigurationData _data;
	/// <summary>
	/// Static and shared by all instances; it converts between the stored color strings and Brush
	/// objects in both directions.
	/// </summary>
	private static readonly BrushConverter BrushConverter = new();

	#endregion

	#region Constructors

	public BooleanStateIndicatorCommonConfigurationViewModel(IDashboardColors dashboardColors, BooleanStateIndicatorConfigurationData data)
	{
		_dashboardColors = dashboardColors;
		// A null argument gives a fresh data object whose two colors both hold DefaultBrush, so
		// SetDefaultBrushes then turns them green and red.
		_data = data ?? new();

		// Must run before SetDefaultBrushes, because the brush getters call TrySelectEqualBrush on
		// AvailableBrushes.
		InitAvailableBrushes();
		SetDefaultBrushes();
	}

	#endregion

	#region Properties

	public override string Name => "Common";

	public Brush TrueStateBrush
	{
		get => ((Brush)BrushConverter.ConvertFromString(_data.TrueStateBrush)!).TrySelectEqualBrush(AvailableBrushes);
		// Set writes by ref straight into the shared data object's field, so the owning
		// configuration view model sees the change without a copy step.
		set => Set(ref _data.TrueStateBrush, BrushConverter.ConvertToString(value), nameof(TrueStateBrush));
	}

	public Brush FalseStateBrush
	{
		get => ((Brush)BrushConverter.ConvertFromString(_data.FalseStateBrush)!).TrySelectEqualBrush(AvailableBrushes);
		set => Set(ref _data.FalseStateBrush, BrushConverter.ConvertToString(value), nameof(FalseStateBrush));
	}

	public ICollection<SolidColorBrush> AvailableBrushes { get; private set; }

	#endregion

	#region Methods

	public override PersistentData GetPersistentData()
	{
		return _data;
	}

	public override void FillPersistentData(PersistentData data)
	{
		var background = data as BooleanStateIndicatorConfigurationData;
		// Data of any other type is ignored and nothing is copied.
		if (background == null)
			return;

		background.FalseStateBrush = _data.FalseStateBrush;
		background.TrueStateBrush = _data.TrueStateBrush;
	}

	public override void ReadPersistentData(PersistentData data)
	{
		var background = data as BooleanStateIndicatorConfigurationData;
		if (background == null)
			return;

		_data.TrueStateBrush = background.TrueStateBrush;
		_data.FalseStateBrush = background.FalseStateBrush;

		// The getters read from _data, so only these notifications make bound controls show the
		// newly read colors.
		NotifyOfPropertyChange(nameof(TrueStateBrush));
		NotifyOfPropertyChange(nameof(FalseStateBrush));
	}

	private void InitAvailableBrushes()
	{
		AvailableBrushes = _dashboardColors.GetStandardBrushes();
		NotifyOfPropertyChange(nameof(AvailableBrushes));
	}

	private void SetDefaultBrushes()
	{
		// For example, a stored "#00000000" equals DefaultBrush and becomes GreenBrush; any other
		// string is written back as the brush parsed from it. A color saved as fully transparent
		// black is therefore treated as unset.
		TrueStateBrush = _data.TrueStateBrush == BooleanStateIndicatorConfigurationData.DefaultBrush ? _dashboardColors.GreenBrush : TrueStateBrush;
		FalseStateBrush = _data.FalseStateBrush == BooleanStateIndicatorConfigurationData.DefaultBrush ? _dashboardColors.RedBrush : FalseStateBrush;
	}

	#endregion
}
