/*
 * Holds the settings for one chart: signal-and-colour pairs, a title, integer range bounds,
 * optional range-defining parameters and a reversibility flag.
 */
using System.Collections.Generic;
using System.Windows.Media;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Caliburn.Micro;

namespace Ralrarex.Visuals.LanneRens
{
    public class ChartDefinition
    {
        /// <summary>
        /// Only the two bounds are set here, so SignalList, Title and both parameters stay null
        /// until assigned.
        /// </summary>
        public ChartDefinition(int minRange, int maxRange)
        {
            MaxRange = maxRange;
            MinRange = minRange;
        }

        public List<(INumericSignal, Color)> SignalList { get; set; }

        public string Title { get; set; }

        public IChartRangeDefiningParameter MaxRangeParameter { get; set; }

        public IChartRangeDefiningParameter MinRangeParameter { get; set; }

        public int MaxRange { get; set; }

        public int MinRange { get; set; }

        public bool CanBeReversed { get; set; }
    }
}
