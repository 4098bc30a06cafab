using Ralrarex.Common.Utils;
using Ralrarex.Visuals.ChartArea.Components;

namespace Ralrarex.Visuals.ChartArea.Charts.Axes;

/// <summary>
/// A scale type an axis supports, with the number formats its labels take: one while the axis
/// range stays within ±<see cref="PrimaryAxis.ThresholdForSiPrefixNumberFormat"/>, the SI-prefix
/// format beyond it. The scale type selector lists descriptors under their scale type's name.
/// </summary>
public class ScaleTypeDescriptor : ISelectableChartProperty
{
    public ScaleTypeDescriptor(ScaleType scaleType, NumberFormat numberFormatBelowThreshold)
    {
        ScaleType = scaleType;
        NumberFormatBelowThreshold = numberFormatBelowThreshold;
    }

    public ScaleType ScaleType { get; }

    public NumberFormat NumberFormatBelowThreshold { get; set; }

    public NumberFormat NumberFormatAboveThreshold { get; set; } = NumberFormat.DynamicDecimalWithSiPrefixes;

    public string Title => ScaleType.ToString();
}
