/*
 * Code-behind for the trace export group view, whose constructor only loads the XAML-defined
 * layout through InitializeComponent.
 */
using System.Windows.Controls;

namespace Ralrarex.Plugins.AddOns.Connectivity.Groups.Can
{
    /// <summary>
    /// Interaction logic for TraceExportGroupView.xaml.
    /// </summary>
    public partial class TraceExportGroupView : UserControl
    {
        public TraceExportGroupView()
        {
            InitializeComponent();
        }
    }
}
