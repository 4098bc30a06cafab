/*
 * Axis label view model with text, unit, a code-set maximum and an optional user-set maximum, plus
 * a switch to time-label mode with an initial maximum.
 */
using Ralrarex.Common.ViewModels.ItemBindableBase;
using Ralrarex.Common.Utils;

namespace Ralrarex.Visuals.ChartArea.Components;

public partial interface IAxisLabelViewModel : IItemBindable, IDisposable
{
    string Label { get; set; }

    Common.Utils.Unit Unit { get; set; }

    double MaxRangeByCode { get; set; }

    double? MaxRangeByUser { get; set; }

    void ConfigureAsTimeLabel(int initialMaxRange);
}
