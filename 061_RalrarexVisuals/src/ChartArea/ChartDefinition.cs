/*
 * Holds the settings for one chart (identifier, titles, unit, help tip id and Y range), with
 * titles defaulting to empty strings and the unit to none.
 */
using System;
using Ralrarex.Common.Utils;

namespace Ralrarex.Visuals.ChartArea
{
    public class ChartDefinition : IChartDefinition
    {
        public Enum ChartIdentifier { get; set; }
        public string ChartTitle { get; set; } = "";
        public string ChartYAxisTitle { get; set; } = "";
        public Unit Unit { get; set; } = Unit.None;
        public string HelpTipId { get; set; }
        public float YMinRange { get; set; }
        public float YMaxRange { get; set; }
    }
}
