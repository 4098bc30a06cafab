/*
 * Code-behind for a WPF user control whose only logic is loading its XAML-defined content on
 * construction.
 */
#region Using Directives

using System.Windows.Controls;

#endregion

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.Shared;

public partial class Range5EditorView : UserControl
{
	#region Constructors
	
	public Range5EditorView()
	{
		// Creates the elements declared in the paired XAML; skipping it leaves the control empty.
		InitializeComponent();
	}
	
	#endregion
}
