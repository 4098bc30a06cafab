/*
 * Describes one chart axis: number format, label and unit, range bounds set by code or by the
 * user, reversal, auto-scaling and a separate label and unit for storing. The three
 * Set...AsSupported methods register scale types, and the two descriptor getters return the
 * initial and supported ones.
 */
using Ralrarex.Common.Utils;

namespace Ralrarex.Visuals.ChartArea.Charts.Axes;

public interface IChartAxisConfig
{
    NumberFormat MainNumberFormat { get; set; }

    IAxisTickConfig? ManualAxisTickConfig { get; set; }

    string Label { get; set; }

    Common.Utils.Unit Unit { get; set; }

    double MinRangeByCode { get; set; }

    double MaxRangeByCode { get; set; }

    /// <summary>
    /// Nullable, unlike the code-set bounds, so a user bound may be absent.
    /// </summary>
    double? MinRangeByUser { get; set; }

    double? MaxRangeByUser { get; set; }

    ScaleType InitialSelectedScaleType { get; set; }

    string LabelForStoring { get; set; }

    Common.Utils.Unit UnitForStoring { get; set; }

    bool IsReversed { get; set; }

    bool IsAutoScaled { get; set; }

    /// <summary>
    /// The format argument defaults to NumberFormat.Undefined, as in the two methods below.
    /// </summary>
    void SetLinearScaleTypeAsSupported(NumberFormat numberFormatBelowThreshold = NumberFormat.Undefined);

    void SetLogarithmicScaleTypeAsSupported(NumberFormat numberFormatBelowThreshold = NumberFormat.Undefined);

    void SetNormalizedScaleTypeAsSupported(NumberFormat numberFormatBelowThreshold = NumberFormat.Undefined);

    ScaleTypeDescriptor GetInitialSelectedScaleTypeDescriptor();

    List<ScaleTypeDescriptor> GetSupportedScaleTypeDescriptors();
}
