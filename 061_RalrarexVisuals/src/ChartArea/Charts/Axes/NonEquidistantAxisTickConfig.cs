using System.Collections.Generic;

namespace Ralrarex.Visuals.ChartArea.Charts.Axes;

/// <summary>
///     Manual axis tick configuration class, which customizes tick layout such that the size of the
///     interval between two adjacent ticks may be variable.
///     The tick length and visibility of the grid should be specified. After instantiation, all other
///     tick properties can be used to further customize the tick layout.
/// </summary>
public class NonEquidistantAxisTickConfig : AxisTickConfigBase
{
    /// <summary>
    ///     Constructs a new manual axis tick configuration class with the specified bin interval values.
    /// </summary>
    /// <param name="innerBinIntervalValues">Specifies the size of the bin intervals between two adjacent ticks inclusively.</param>
    public NonEquidistantAxisTickConfig(IEnumerable<double> innerBinIntervalValues) => _innerBinIntervalValues = innerBinIntervalValues;

    /// <summary>
    /// Inner values are used as given; they are not sorted or clipped to the axis range.
    /// </summary>
    private readonly IEnumerable<double> _innerBinIntervalValues;

    public override IEnumerable<double> GetTickPositions(double minAxisValue, double maxAxisValue)
    {
        // The axis ends are always added as the outer ticks. Example: inner {2, 5} on range 0 to
        // 10 gives 0, 2, 5, 10.
        var binIntervalValues = new List<double> { minAxisValue };
        binIntervalValues.AddRange(_innerBinIntervalValues);
        binIntervalValues.Add(maxAxisValue);
        return binIntervalValues;
    }
}
