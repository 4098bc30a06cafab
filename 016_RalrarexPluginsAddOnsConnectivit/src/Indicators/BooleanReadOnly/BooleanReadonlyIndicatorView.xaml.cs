/*
 * WPF user control whose appearance and any bindings are set only in XAML.
 */
using System.Windows.Controls;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.BooleanReadOnly
{
    public partial class BooleanReadonlyIndicatorView : UserControl
    {
        public BooleanReadonlyIndicatorView()
        {
            // Builds the control from its XAML each time a new instance is constructed.
            InitializeComponent();
        }
    }
}
