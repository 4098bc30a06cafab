/*
 * Code-behind for a WPF user control; it only loads its XAML-defined content.
 */
using System.Windows.Controls;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources.Mapping;

public partial class MappingCandidateView : UserControl {
    public MappingCandidateView() {
        InitializeComponent();
    }
}
