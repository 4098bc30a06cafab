/*
 * Gathers the X-axis operations a chart offers: ranges, number formats, scale type, axis config,
 * auto-scaling, code-set range, reset, tick customization and tick label font size. Extending
 * IHaveAxisXUnit brings the X unit along.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.Utils;

namespace Ralrarex.Visuals.ChartArea.Charts.Axes;

public interface IHavePrimaryAxisXBasicFunctions : IHaveAxisXUnit
{
    AxisRanges AxisXRanges { get; }

    NumberFormat MainNumberFormatAxisX { get; set; }

    NumberFormat NumberFormatAxisX { get; }

    ScaleType ScaleTypeAxisX { get; }

    IChartAxisConfig ConfigAxisX { get; }

    /// <summary>
    /// Set-only, so a manual tick config can be assigned here but not read back.
    /// </summary>
    IAxisTickConfig? ManualAxisTickConfigAxisX { set; }

    bool AutoScaleXIsActive { get; set; }

    void SetAxisXRangeByCode(double xRangeMin, double xRangeMax);

    void ResetAxisXRange();

    void CustomizeTicksAutomaticallyOnAxisX();

    void CustomizeTicksManuallyOnAxisX();

    double[] GetMajorTicksOfAxisX();

    void SetAxisXTickLabelsFontSize(double fontSize);
}
