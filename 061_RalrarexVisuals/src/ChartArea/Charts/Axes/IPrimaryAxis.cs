/*
 * Common contract for a primary chart axis built on an IChartAxisConfig. It keeps range bounds
 * from three sources (code, user and auto-scale) and exposes actual and active configured bounds.
 * It also carries unit, number format, scale type, reversal, grow-only scaling and tick
 * customization. Events report reversal, tick and unit changes.
 */
using Ralrarex.Common.ViewModels.ItemBindableBase;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Events;
using Ralrarex.Common.Utils;

namespace Ralrarex.Visuals.ChartArea.Charts.Axes;

public interface IPrimaryAxis : IDisposable
{
    event EventHandler<ReversedStateChanged> ReversedStateChanged;

    event EventHandler CustomizedMajorTicksChanged;

    event EventHandler<UnitChangedEventArgs> UnitChanged;

    IChartAxisConfig Config { get; }

    double ActualMinimum { get; }

    double ActualMaximum { get; }

    double ActiveConfiguredMaximum { get; }

    double ActiveConfiguredMinimum { get; }

    /// <summary>
    /// Nullable, matching the nullable bounds of SetRangeByUser, while the by-code bounds are plain
    /// doubles.
    /// </summary>
    double? ConfiguredMinimumByUser { get; }

    double? ConfiguredMaximumByUser { get; }

    double ConfiguredMinimumByCode { get; }

    double ConfiguredMaximumByCode { get; }

    bool AutoScaleIsActive { get; set; }

    bool Reversed { get; set; }

    Common.Utils.Unit Unit { get; set; }

    NumberFormat MainNumberFormat { get; set; }

    NumberFormat NumberFormat { get; }

    ScaleType ScaleType { get; }

    IEnumerable<double> CustomizedMajorTicks { get; }

    /// <summary>
    /// Settable, while ScaleType is read-only.
    /// </summary>
    ScaleTypeDescriptor SelectedScaleTypeDescriptor { get; set; }

    IAxisTickConfig? ManualAxisTickConfig { get; set; }

    bool GrowOnlyScaleIsActive { get; set; }

    /// <summary>
    /// The scale factor defaults to 1, as in the range binding below.
    /// </summary>
    void BindOffsetToParameter(IDeviceParameter parameter, float scaleFactor = 1f);

    void BindRangeToParameters(IDeviceParameter minRangeParameter, IDeviceParameter maxRangeParameter,
        float scaleFactor = 1f);

    void ApplyAutomaticAxisTickCustomization();

    void ApplyManualAxisTickCustomization();

    double[] GetMajorTicks();

    /// <summary>
    /// Each bound is nullable, so a user range may carry only one side.
    /// </summary>
    void SetRangeByUser(double? minRange, double? maxRange);

    void SetRangeByCode(double minRange, double maxRange);

    /// <summary>
    /// Third range source beside user and code, with bounds that cannot be null.
    /// </summary>
    void SetRangeByAutoScale(double minRange, double maxRange);

    void ResetRange();
}
