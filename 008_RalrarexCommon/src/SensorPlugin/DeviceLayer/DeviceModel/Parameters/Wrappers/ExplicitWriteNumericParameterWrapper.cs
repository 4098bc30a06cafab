using System;
using System.Collections.Generic;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Histograms;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Events;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Wrappers;

/// <summary>
/// Wraps a numeric parameter (a preset) so that a value set on it is only kept here, and reaches
/// the device when <see cref="WriteCurrentValue"/> is called (by a button such as "Set position").
/// Until a value is set it shows the wrapped parameter's value; everything else is the wrapped
/// parameter's, which the device model owns and disposes.
/// </summary>
public sealed class ExplicitWriteNumericParameterWrapper : INumericParameter
{
    private readonly INumericParameter _parameter;
    private double? _scaledValue;

    /// <param name="writeUnchangedValues">Whether a write reaches the device even when it holds the
    /// value already (a preset set twice).</param>
    public ExplicitWriteNumericParameterWrapper(INumericParameter parameter, bool writeUnchangedValues)
    {
        _parameter = parameter ?? throw new ArgumentNullException(nameof(parameter));
        WriteUnchangedValues = writeUnchangedValues;
        _parameter.ValueChanged += Parameter_ValueChanged;
    }

    public event EventHandler<ValueChangedEventArgs<object>> ValueChanged;

    public event EventHandler<IVariableState> VariableStateChanged
    {
        add => _parameter.VariableStateChanged += value;
        remove => _parameter.VariableStateChanged -= value;
    }

    public event EventHandler<UnitChangedEventArgs> UnitChanged
    {
        add => _parameter.UnitChanged += value;
        remove => _parameter.UnitChanged -= value;
    }

    public event EventHandler<FactorChangedEventArgs> FactorChanged
    {
        add => _parameter.FactorChanged += value;
        remove => _parameter.FactorChanged -= value;
    }

    public event EventHandler<OffsetChangedEventArgs> OffsetChanged
    {
        add => _parameter.OffsetChanged += value;
        remove => _parameter.OffsetChanged -= value;
    }

    public event EventHandler<NumberFormatChangedEventArgs> NumberFormatChanged
    {
        add => _parameter.NumberFormatChanged += value;
        remove => _parameter.NumberFormatChanged -= value;
    }

    public event EventHandler<LimiterChangedEventArgs> LimiterChanged
    {
        add => _parameter.LimiterChanged += value;
        remove => _parameter.LimiterChanged -= value;
    }

    /// <summary>
    /// The value set here and not yet written, or the wrapped parameter's while none is set.
    /// </summary>
    public double ScaledValue
    {
        get => _scaledValue ?? _parameter.ScaledValue;
        set
        {
            _scaledValue = value;
            ValueChanged?.Invoke(this, new ValueChangedEventArgs<object>(value));
        }
    }

    public object ValueObject
    {
        get => ScaledValue;
        set => ScaledValue = Convert.ToDouble(value);
    }

    public bool WriteUnchangedValues { get; set; }

    public VariableState VariableState => _parameter.VariableState;

    public ulong CyclicUpdateTimeMs => _parameter.CyclicUpdateTimeMs;

    public bool IsDeviceAssigned => _parameter.IsDeviceAssigned;

    public IList<IDeviceParameter> DependentParameters => _parameter.DependentParameters;

    public IList<IHistogramBinIntervals> DependentHistogramBinIntervals => _parameter.DependentHistogramBinIntervals;

    public string Title
    {
        get => _parameter.Title;
        set => _parameter.Title = value;
    }

    public string TitleToolTip
    {
        get => _parameter.TitleToolTip;
        set => _parameter.TitleToolTip = value;
    }

    public Unit Unit
    {
        get => _parameter.Unit;
        set => _parameter.Unit = value;
    }

    public double Factor
    {
        get => _parameter.Factor;
        set => _parameter.Factor = value;
    }

    public double Offset
    {
        get => _parameter.Offset;
        set => _parameter.Offset = value;
    }

    public NumberFormat NumberFormat
    {
        get => _parameter.NumberFormat;
        set => _parameter.NumberFormat = value;
    }

    public INumericLimiter Limiter
    {
        get => _parameter.Limiter;
        set => _parameter.Limiter = value;
    }

    public IVariableDecoratorFactory VariableDecoratorFactory
    {
        get => _parameter.VariableDecoratorFactory;
        set => _parameter.VariableDecoratorFactory = value;
    }

    /// <summary>
    /// Writes the value set here (or the wrapped parameter's own) to the device, with this
    /// wrapper's <see cref="WriteUnchangedValues"/>.
    /// </summary>
    public void WriteCurrentValue()
    {
        var writeUnchangedValues = _parameter.WriteUnchangedValues;
        _parameter.WriteUnchangedValues = WriteUnchangedValues;
        try
        {
            _parameter.ScaledValue = ScaledValue;
        }
        finally
        {
            _parameter.WriteUnchangedValues = writeUnchangedValues;
        }
    }

    public void Dispose() => _parameter.ValueChanged -= Parameter_ValueChanged;

    public void AssignDevice(Devices.ISensor sensor) => _parameter.AssignDevice(sensor);

    public void UnAssignDevice() => _parameter.UnAssignDevice();

    public void AddDependentParameter(IDeviceParameter parameter) => _parameter.AddDependentParameter(parameter);

    public void AddDependentHistogramBinIntervals(IHistogramBinIntervals histogramBinIntervals) => _parameter.AddDependentHistogramBinIntervals(histogramBinIntervals);

    public void SetSyncEngine(IVariableSyncEngine syncEngine) => _parameter.SetSyncEngine(syncEngine);

    public void StartCyclicUpdate() => _parameter.StartCyclicUpdate();

    public void StartCyclicUpdate(ulong cyclicUpdateTimeMs) => _parameter.StartCyclicUpdate(cyclicUpdateTimeMs);

    public void StopCyclicUpdate() => _parameter.StopCyclicUpdate();

    public void UpdateIfDynamicOrNotInSync() => _parameter.UpdateIfDynamicOrNotInSync();

    public void UpdateIfErrorOrUnread() => _parameter.UpdateIfErrorOrUnread();

    public void ForceUpdate() => _parameter.ForceUpdate();

    private void Parameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
    {
        // A value set here and not yet written stays shown.
        if (_scaledValue == null)
        {
            ValueChanged?.Invoke(this, new ValueChangedEventArgs<object>(_parameter.ScaledValue));
        }
    }
}
