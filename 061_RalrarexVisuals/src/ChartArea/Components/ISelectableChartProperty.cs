/*
 * A chart property offered for selection and shown by its Title.
 */
using Ralrarex.Visuals.ChartArea.Charts.Axes;

namespace Ralrarex.Visuals.ChartArea.Components;

public interface ISelectableChartProperty {
    string Title { get; }
}
