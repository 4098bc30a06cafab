/*
 * Code-behind for the custom image view, linked to CustomImageIndicatorViewModel; it only loads
 * its XAML.
 */
using System.Windows;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicator;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.CustomImage;

[IndicatorView(typeof(CustomImageIndicatorViewModel))]
public partial class CustomImageIndicatorView
{
	public CustomImageIndicatorView()
	{
		InitializeComponent();
	}
}
