/*
 * Immutable tick settings for an axis: the tick count, whether grid lines show (on by default) and
 * the tick length (8 by default).
 */
namespace Ralrarex.Visuals.ChartArea.Charts.Axes
{
    public class AxisTickConfig
    {
        public AxisTickConfig(int numberOfTicks, bool showGrid = true, int tickLength = 8)
        {
            NumberOfTicks = numberOfTicks;
            ShowGrid = showGrid;
            TickLength = tickLength;
        }

        public int NumberOfTicks { get; }
        public bool ShowGrid { get; }
        public int TickLength { get; }
    }
}
