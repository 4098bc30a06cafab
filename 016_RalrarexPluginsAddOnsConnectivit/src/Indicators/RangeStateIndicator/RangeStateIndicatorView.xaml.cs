/*
 * Partial WPF user control class declaring a parameterless constructor with an empty body.
 */
using System.Windows.Controls;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.RangeStateIndicator;

public partial class RangeStateIndicatorView : UserControl
{
    public RangeStateIndicatorView()
    {
    }
}
