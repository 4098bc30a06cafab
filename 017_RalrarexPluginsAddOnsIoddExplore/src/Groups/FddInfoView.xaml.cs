/*
 * Code-behind for a WPF user control whose layout lives in XAML.
 */
using System.Windows.Controls;

namespace Ralrarex.Plugins.AddOns.IoddExplorer.Groups {

    public partial class FddInfoView : UserControl {

        public FddInfoView() {
            // Builds the child elements declared in the paired XAML markup.
            InitializeComponent();
        }
    }
}
