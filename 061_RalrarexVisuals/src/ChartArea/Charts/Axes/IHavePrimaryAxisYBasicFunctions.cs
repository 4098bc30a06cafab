/*
 * Y-axis counterpart of the X basic functions that adds reversal and grow-only scaling. Through
 * IHaveSyncableAxisYWidth and IItemBindable it also brings Y-width syncing and item binding.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.ViewModels.ItemBindableBase;
using Ralrarex.Common.Utils;

namespace Ralrarex.Visuals.ChartArea.Charts.Axes;

public interface IHavePrimaryAxisYBasicFunctions : IHaveAxisYUnit, IHaveSyncableAxisYWidth, IItemBindable
{
    AxisRanges AxisYRanges { get; }

    bool AxisYIsReversed { get; set; }

    bool AutoScaleYIsActive { get; set; }

    bool GrowOnlyScaleYIsActive { get; set; }

    NumberFormat MainNumberFormatAxisY { get; set; }

    NumberFormat NumberFormatAxisY { get; }

    ScaleType ScaleTypeAxisY { get; }

    IChartAxisConfig ConfigAxisY { get; }

    /// <summary>
    /// Set-only, as on the X side.
    /// </summary>
    IAxisTickConfig? ManualAxisTickConfigAxisY { set; }

    /// <summary>
    /// Takes the minimum of the Y range, then its maximum.
    /// </summary>
    void SetAxisYRangeByCode(double xRangeMin, double xRangeMax);

    void ResetAxisYRange();

    void CustomizeTicksAutomaticallyOnAxisY();

    void CustomizeTicksManuallyOnAxisY();

    double[] GetMajorTicksOfAxisY();

    void SetAxisYTickLabelsFontSize(double fontSize);
}
