namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.IoddParameter;

/// <summary>
/// BooleanIoddParameterIndicatorConfigurationView.xaml etkileşim mantığı
/// </summary>
public partial class BooleanIoddParameterIndicatorConfigurationView
{
	/// <summary>
	/// Constructor
	/// </summary>
	public BooleanIoddParameterIndicatorConfigurationView()
	{
		// Loads the XAML, which declares no child controls.
		InitializeComponent();
	}
}
