namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.IoddParameter;

/// <summary>
/// IoddParameterIndicatorCommonConfigurationView.xaml etkileşim mantığı
/// </summary>
public partial class IoddParameterIndicatorCommonConfigurationView
{
	/// <summary>
	/// Constructor
	/// </summary>
	public IoddParameterIndicatorCommonConfigurationView()
	{
		// Creates the cyclic-update checkbox and unit field declared in the XAML.
		InitializeComponent();
	}
}
