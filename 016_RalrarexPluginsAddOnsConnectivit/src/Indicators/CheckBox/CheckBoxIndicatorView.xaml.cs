using System.Windows;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.CheckBox;

/// <summary>
///     Interaction logic for CheckBoxIndicatorView.xaml
/// </summary>
public partial class CheckBoxIndicatorView
{
	public CheckBoxIndicatorView()
	{
		// Loads the markup-defined checkbox view.
		InitializeComponent();
	}
}
