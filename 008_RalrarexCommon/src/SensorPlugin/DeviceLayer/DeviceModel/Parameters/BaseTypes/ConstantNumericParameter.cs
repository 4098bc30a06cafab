/*
 * Holds a fixed number under a title and presents it through the full numeric parameter interface,
 * so it can stand in lists next to device-backed parameters. The constructor stores the title and
 * the value, and ValueObject then reads ScaledValue. The device, sync and update members do
 * nothing, and the state is always SyncWithDevice. Unit, number format and limiter start as null,
 * the factor as 1 and the offset as 0.
 */
using System;
using System.Collections.Generic;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Events;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Wrappers;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;

/// <summary>
/// A fixed value shown like a parameter (e.g. a resolution the device's mode fixes): it stands for
/// no variable, is always in sync and keeps the value it was made with; a value set on it is not
/// taken.
/// </summary>
public class ConstantNumericParameter : INumericParameter
{
    public ConstantNumericParameter(string title, double value)
    {
        Title = title;
        // Stored as is; Factor and Offset are not applied to it anywhere in this class.
        ScaledValue = value;
    }

#pragma warning disable CS0067 // A constant raises no events.
    public event EventHandler<ValueChangedEventArgs<object>> ValueChanged;
    public event EventHandler<IVariableState> VariableStateChanged;
    public event EventHandler<UnitChangedEventArgs> UnitChanged;
    public event EventHandler<FactorChangedEventArgs> FactorChanged;
    public event EventHandler<OffsetChangedEventArgs> OffsetChanged;
    public event EventHandler<NumberFormatChangedEventArgs> NumberFormatChanged;
    public event EventHandler<LimiterChangedEventArgs> LimiterChanged;
#pragma warning restore CS0067

    public double ScaledValue { get; set; }

    public object ValueObject
    {
        get => ScaledValue;
        // Writes through ValueObject are dropped; only the ScaledValue setter changes the number.
        set { }
    }

    public string Title { get; set; }
    public string TitleToolTip { get; set; }
    public Unit Unit { get; set; }
    public double Factor { get; set; } = 1;
    public double Offset { get; set; }
    public NumberFormat NumberFormat { get; set; }
    public INumericLimiter Limiter { get; set; }
    public IVariableDecoratorFactory VariableDecoratorFactory { get; set; }
    public bool WriteUnchangedValues { get; set; }
    public VariableState VariableState => VariableState.SyncWithDevice;
    public ulong CyclicUpdateTimeMs => 0;
    /// <summary>
    /// True without any AssignDevice call, since AssignDevice does nothing and the value needs no
    /// device.
    /// </summary>
    public bool IsDeviceAssigned => true;
    public IList<IDeviceParameter> DependentParameters { get; } = new List<IDeviceParameter>();
    public IList<IHistogramBinIntervals> DependentHistogramBinIntervals { get; } = new List<IHistogramBinIntervals>();

    public void AssignDevice(Devices.ISensor sensor) { }
    public void UnAssignDevice() { }
    /// <summary>
    /// No duplicate check: adding the same parameter twice lists it twice. Nothing in this class
    /// ever force-updates the list.
    /// </summary>
    public void AddDependentParameter(IDeviceParameter parameter) => DependentParameters.Add(parameter);
    public void AddDependentHistogramBinIntervals(IHistogramBinIntervals histogramBinIntervals) => DependentHistogramBinIntervals.Add(histogramBinIntervals);
    public void SetSyncEngine(IVariableSyncEngine syncEngine) { }
    public void StartCyclicUpdate() { }
    public void StartCyclicUpdate(ulong cyclicUpdateTimeMs) { }
    public void StopCyclicUpdate() { }
    public void UpdateIfDynamicOrNotInSync() { }
    public void UpdateIfErrorOrUnread() { }
    /// <summary>
    /// No-op: there is nothing to read, and no event is raised.
    /// </summary>
    public void ForceUpdate() { }
    public void Dispose() { }
}
