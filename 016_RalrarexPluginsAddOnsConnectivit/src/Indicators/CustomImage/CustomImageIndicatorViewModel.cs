/*
 * Custom image indicator that ignores source values and shows the image held by its common
 * configuration. On each configuration change it replaces a watcher on CommonConfiguration that
 * passes "Image" changes on as change notifications for this view model's own Image property.
 */
using System.ComponentModel;
using System.Windows.Media;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicator;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources;
using Ralrarex.Common.EventHandling;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.CustomImage;

[Indicator(typeof(ICustomImage), true)]
[DisplayName("Custom image indicator")]
public class CustomImageIndicatorViewModel : IndicatorViewModel<string, CustomImageIndicatorConfigurationViewModel>
{
	#region Fields

	private PropertyChangedDistributor _configUpdateTracker;

	#endregion

	#region Constructors

	public CustomImageIndicatorViewModel(IndicatorConstructionParameters parameters) : base(parameters)
	{
	}

	#endregion

	#region Methods

	public override void Dispose()
	{
		_configUpdateTracker?.Dispose();
		base.Dispose();
	}

	/// <summary>
	/// Intentionally empty, because the displayed image comes only from configuration and not from
	/// the source value.
	/// </summary>
	protected override void OnSourceValueChanged(bool valueChanged)
	{
	}

	protected override void OnConfigurationChanged()
	{
		base.OnConfigurationChanged();

		_configUpdateTracker?.Dispose();

		_configUpdateTracker = new(Configuration.CommonConfiguration);
		// Image here has no backing field and only reads through to the configuration, so its
		// change notice must be forwarded for bindings to update.
		_configUpdateTracker.Add("Image", () => NotifyOfPropertyChange("Image"));
	}

	#endregion

	#region Properties

	public ImageSource Image => Configuration.CommonConfiguration.Image;

	#endregion
}
