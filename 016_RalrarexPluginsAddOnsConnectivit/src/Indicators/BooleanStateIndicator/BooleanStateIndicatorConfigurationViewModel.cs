/*
 * Configuration screen for the boolean state indicator, holding a single "Common" group backed by
 * BooleanStateIndicatorCommonConfigurationViewModel. Read and fill persistence calls from the base
 * class are passed on to that group.
 */
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicator;
using Ralrarex.Common.Persistance;
using Ralrarex.Visuals.UserControls.ViewModels;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.BooleanStateIndicator;

public class BooleanStateIndicatorConfigurationViewModel : IndicatorConfigurationViewModel
{
	#region Fields

	private readonly BooleanStateIndicatorConfigurationData _data;

	#endregion

	#region Constructors

	public BooleanStateIndicatorConfigurationViewModel(IndicatorConstructionParameters parameters) : base(parameters)
	{
		// Reuses the stored configuration when it has this type, otherwise starts from defaults;
		// the same object is handed to the group so its edits land here.
		_data = parameters.Data?.Configuration as BooleanStateIndicatorConfigurationData ?? new();

		CommonConfiguration = new(parameters.DashboardColors, _data);
		Items.Add(new GroupViewModel<IndicatorSubConfigurationItemBase>(CommonConfiguration, CommonConfiguration.Name));

		AddMandatoryCyclicUpdateNoteIfNecessary(parameters.TileContentSource, parameters.DashboardColors);
	}

	#endregion

	#region Properties

	public BooleanStateIndicatorCommonConfigurationViewModel CommonConfiguration { get; set; }

	#endregion

	#region Methods

	protected override PersistentData CreatePersistentData()
	{
		return new BooleanStateIndicatorConfigurationData();
	}

	protected override void ReadPersistentData(PersistentData data)
	{
		CommonConfiguration.ReadPersistentData(data);
	}

	protected override void FillPersistentData(PersistentData data)
	{
		// Base fields are filled first, then the two color strings are copied onto the same data
		// object.
		base.FillPersistentData(data);
		CommonConfiguration.FillPersistentData(data);
	}

	#endregion
}
