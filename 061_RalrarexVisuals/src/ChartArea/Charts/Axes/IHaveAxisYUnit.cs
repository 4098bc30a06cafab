/*
 * Lets a chart read and change the unit of its Y axis.
 */
namespace Ralrarex.Visuals.ChartArea.Charts.Axes;

public interface IHaveAxisYUnit
{
    Common.Utils.Unit AxisYUnit { get; set; }
}
