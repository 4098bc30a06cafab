/*
 * Gives the boolean state indicator view's partial class a parameterless constructor with an empty
 * body.
 */
using System.Windows.Controls;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.BooleanStateIndicator;

public partial class BooleanStateIndicatorView {
    public BooleanStateIndicatorView()
    {
    }
}
