/*
 * Code-behind for a WPF user control whose only logic is loading its XAML-defined layout when it
 * is constructed.
 */
#region Using Directives

using System.Windows.Controls;

#endregion

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.Shared;

public partial class NullRangeEditorView : UserControl
{
	#region Constructors
	
	public NullRangeEditorView()
	{
		// Builds the controls declared in the paired XAML; without this call the control renders
		// empty.
		InitializeComponent();
	}
	
	#endregion
}
