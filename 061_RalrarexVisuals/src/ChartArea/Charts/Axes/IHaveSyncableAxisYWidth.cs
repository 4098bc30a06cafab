/*
 * Lets charts line up their Y-axis widths: each exposes a required and a requested left margin and
 * recomputes the requested one from the other charts.
 */
using Ralrarex.Common.ViewModels.ItemBindableBase;

namespace Ralrarex.Visuals.ChartArea.Charts.Axes;

public interface IHaveSyncableAxisYWidth : IItemBindable
{
    LeftChartMargin RequestedAxisYWidth { get; }

    LeftChartMargin RequiredAxisYWidth { get; }

    void UpdateRequestedAxisYWidth(IEnumerable<IHaveSyncableAxisYWidth> others);
}
