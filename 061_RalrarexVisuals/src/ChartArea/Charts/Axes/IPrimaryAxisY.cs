/*
 * Y-axis variant that is item-bindable and raises the charting library's range-changed event.
 */
using ElvaRo.WPF.Charting.Axes;
using Ralrarex.Common.ViewModels.ItemBindableBase;

namespace Ralrarex.Visuals.ChartArea.Charts.Axes;

public interface IPrimaryAxisY : IPrimaryAxis, IItemBindable
{
    event AxisBase.RangeChangedEventHandler RangeChanged;
}
