/*
 * Configuration screen for the custom image indicator, with one group backed by
 * CustomImageIndicatorCommonConfigurationViewModel. Read and fill persistence calls are passed on
 * to that group, and filling runs after the base class has filled its fields.
 */
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicator;
using Ralrarex.Common.Persistance;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.CustomImage;

public class CustomImageIndicatorConfigurationViewModel : IndicatorConfigurationViewModel
{
	public CustomImageIndicatorConfigurationViewModel(IndicatorConstructionParameters parameters) : base(parameters)
	{
		// Uses the stored configuration when it is CustomImageIndicatorConfigurationData,
		// otherwise fresh defaults.
		var data = parameters.Data?.Configuration as CustomImageIndicatorConfigurationData ?? new();
		CommonConfiguration = new CustomImageIndicatorCommonConfigurationViewModel(parameters.WindowManager, data, parameters.TileContentSource);

		Items.Add(new(CommonConfiguration, CommonConfiguration.Name));
	}

	public CustomImageIndicatorCommonConfigurationViewModel CommonConfiguration { get; set; }

	protected override PersistentData CreatePersistentData()
	{
		return new CustomImageIndicatorConfigurationData();
	}

	protected override void ReadPersistentData(PersistentData data)
	{
		CommonConfiguration.ReadPersistentData(data);
	}

	protected override void FillPersistentData(PersistentData data)
	{
		base.FillPersistentData(data);
		CommonConfiguration.FillPersistentData(data);
	}
}
