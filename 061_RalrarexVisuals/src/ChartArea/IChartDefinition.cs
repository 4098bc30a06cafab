using System;
using Ralrarex.Common.Utils;

namespace Ralrarex.Visuals.ChartArea;

/// <summary>
/// What a chart of a device document shows: its title, Y axis title, unit and range, its help
/// tip and the key under which its settings are kept.
/// </summary>
public interface IChartDefinition
{
    Enum ChartIdentifier { get; }

    string ChartTitle { get; }

    string ChartYAxisTitle { get; }

    Unit Unit { get; }

    string HelpTipId { get; }

    float YMinRange { get; }

    float YMaxRange { get; }
}
