/*
 * Lets a chart read and change the unit of its X axis.
 */
namespace Ralrarex.Visuals.ChartArea.Charts.Axes;

public interface IHaveAxisXUnit
{
    Common.Utils.Unit AxisXUnit { get; set; }
}
