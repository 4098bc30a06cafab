using Ralrarex.Visuals.ChartArea.Charts.Axes;

namespace Ralrarex.Visuals.ChartArea.Charts;

/// <summary>
/// A chart whose Y axis offers scale types to choose from.
/// </summary>
public interface IHaveSelectedScaleTypeAxisYDescriptor
{
    ScaleTypeDescriptor SelectedScaleTypeAxisYDescriptor { get; set; }
}
