using System.Windows.Controls;


namespace Ralrarex.Plugins.AddOns.IoddExplorer.Docs;


/// <summary>
/// Interaction logic for IoddDocBaseView.xaml
/// </summary>
public partial class IoddDocBaseView : UserControl
{
	/// <summary>
	/// InitializeComponent builds the XAML layout; named elements stay null until it runs.
	/// </summary>
	public IoddDocBaseView() => InitializeComponent();
}
