using System;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.SensorPlugin.UserControls.Gauges;
using Caliburn.Micro;

namespace Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

/// <summary>
/// Shows a label beside a linear gauge whose bands below the lower and above the upper threshold
/// mark a long parameter's value, over the given range.
/// </summary>
public class DeviceGroupTextAndStateIndicatorGaugeViewModel : Screen, IDisposable
{
    /// <summary>
    /// The label is the parameter's title with a colon, as the text rows beside it show theirs.
    /// </summary>
    public DeviceGroupTextAndStateIndicatorGaugeViewModel(double minRange, double maxRange, double lowerThreshold, double upperThreshold,
        ILongParameter parameter)
        : this(minRange, maxRange, lowerThreshold, upperThreshold, parameter.Title + ":", parameter.Unit, parameter)
    {
    }

    /// <summary>
    /// The label is shown as given.
    /// </summary>
    public DeviceGroupTextAndStateIndicatorGaugeViewModel(double minRange, double maxRange, double lowerThreshold, double upperThreshold,
        string labelText, Unit unit, ILongParameter parameter)
    {
        LabelText = labelText;
        Unit = unit;
        LinearGaugeStateIndicatorVm = new LinearGaugeStateIndicatorViewModel(minRange, maxRange, lowerThreshold, upperThreshold, parameter);
    }

    public LinearGaugeStateIndicatorViewModel LinearGaugeStateIndicatorVm { get; }
    public string LabelText { get; }
    public Unit Unit { get; }

    public void Dispose()
    {
        LinearGaugeStateIndicatorVm.Dispose();
    }
}
