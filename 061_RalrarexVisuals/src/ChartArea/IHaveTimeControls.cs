using Ralrarex.Visuals.ChartArea.Components;

namespace Ralrarex.Visuals.ChartArea;

/// <summary>
/// A chart over time whose pause state and X axis range can be bound to another chart's
/// (<see cref="ChartUtils.BindFunctionOfTimeControlsReciprocal"/>).
/// </summary>
public interface IHaveTimeControls
{
    IChartToolbarViewModel ChartToolbarVm { get; }

    IAxisLabelViewModel AxisXLabelVm { get; }
}
