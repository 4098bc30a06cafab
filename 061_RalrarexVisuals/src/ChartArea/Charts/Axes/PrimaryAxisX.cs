/*
 * Makes the chart library's X axis behave as a primary axis. Every range, scale, format, tick,
 * binding and event member is forwarded to a single PrimaryAxis object, which holds the state;
 * this class keeps none of it except the disposal flag. The library axis is built in the chart's
 * XY view first and is then handed, with the config and the configurator, to PrimaryAxis, so each
 * X axis is paired with its own PrimaryAxis for its whole life. Disposal goes through PrimaryAxis
 * before the library's own disposal.
 */
using System.Collections.Specialized;
using System.ComponentModel;
using ElvaRo.WPF.Charting;
using ElvaRo.WPF.Charting.Axes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Events;
using Ralrarex.Common.Utils;

namespace Ralrarex.Visuals.ChartArea.Charts.Axes;

/// <summary>
/// The primary X axis of a chart: the chart library's X axis with the range sources, scale
/// types, number formats and parameter bindings of <see cref="PrimaryAxis"/>, to which it hands
/// all of them. Reversed and ScaleType are the primary axis' own.
/// </summary>
public class PrimaryAxisX : AxisX, IPrimaryAxisX
{
    /// <summary>
    /// Created once in the constructor and never replaced, so every getter below reads its current
    /// state.
    /// </summary>
    private readonly PrimaryAxis _primaryAxis;
    /// <summary>
    /// Makes Dispose run its work at most once.
    /// </summary>
    private bool _isDisposed;

    /// <summary>
    /// base(lc.ViewXY) runs before the body, so the library axis already exists in the chart's view
    /// when this object is passed to PrimaryAxis.
    /// </summary>
    public PrimaryAxisX(LanneRen lc, IChartAxisConfig config, ChartConfigurator chartConfigurator) : base(lc.ViewXY)
    {
        _primaryAxis = new PrimaryAxis(lc, this, config, chartConfigurator);
    }

    /// <summary>
    /// Handlers are added to and removed from the primary axis' event; this class never raises any
    /// event itself. The same holds for the three events below.
    /// </summary>
    public event PropertyChangedEventHandler PropertyChanged
    {
        add => _primaryAxis.PropertyChanged += value;
        remove => _primaryAxis.PropertyChanged -= value;
    }

    public event EventHandler<ReversedStateChanged> ReversedStateChanged
    {
        add => _primaryAxis.ReversedStateChanged += value;
        remove => _primaryAxis.ReversedStateChanged -= value;
    }

    public event EventHandler CustomizedMajorTicksChanged
    {
        add => _primaryAxis.CustomizedMajorTicksChanged += value;
        remove => _primaryAxis.CustomizedMajorTicksChanged -= value;
    }

    public event EventHandler<UnitChangedEventArgs> UnitChanged
    {
        add => _primaryAxis.UnitChanged += value;
        remove => _primaryAxis.UnitChanged -= value;
    }

    public IChartAxisConfig Config => _primaryAxis.Config;

    public double ActualMinimum => _primaryAxis.ActualMinimum;

    public double ActualMaximum => _primaryAxis.ActualMaximum;

    public double ActiveConfiguredMaximum => _primaryAxis.ActiveConfiguredMaximum;

    public double ActiveConfiguredMinimum => _primaryAxis.ActiveConfiguredMinimum;

    public double? ConfiguredMinimumByUser => _primaryAxis.ConfiguredMinimumByUser;

    public double? ConfiguredMaximumByUser => _primaryAxis.ConfiguredMaximumByUser;

    public double ConfiguredMinimumByCode => _primaryAxis.ConfiguredMinimumByCode;

    public double ConfiguredMaximumByCode => _primaryAxis.ConfiguredMaximumByCode;

    public bool AutoScaleIsActive
    {
        get => _primaryAxis.AutoScaleIsActive;
        set => _primaryAxis.AutoScaleIsActive = value;
    }

    /// <summary>
    /// new hides the library's Reversed. Code that holds this object as an AxisX reads and writes
    /// the library value rather than the primary axis' value, so keep references typed as this
    /// class or IPrimaryAxisX.
    /// </summary>
    public new bool Reversed
    {
        get => _primaryAxis.Reversed;
        set => _primaryAxis.Reversed = value;
    }

    public Unit Unit
    {
        get => _primaryAxis.Unit;
        set => _primaryAxis.Unit = value;
    }

    public NumberFormat MainNumberFormat
    {
        get => _primaryAxis.MainNumberFormat;
        set => _primaryAxis.MainNumberFormat = value;
    }

    public NumberFormat NumberFormat => _primaryAxis.NumberFormat;

    /// <summary>
    /// Read-only here and hiding the library's ScaleType; through an AxisX reference the library
    /// value is seen instead.
    /// </summary>
    public new ScaleType ScaleType => _primaryAxis.ScaleType;

    public IEnumerable<double> CustomizedMajorTicks => _primaryAxis.CustomizedMajorTicks;

    public ScaleTypeDescriptor SelectedScaleTypeDescriptor
    {
        get => _primaryAxis.SelectedScaleTypeDescriptor;
        set => _primaryAxis.SelectedScaleTypeDescriptor = value;
    }

    public IAxisTickConfig ManualAxisTickConfig
    {
        get => _primaryAxis.ManualAxisTickConfig;
        set => _primaryAxis.ManualAxisTickConfig = value;
    }

    public bool GrowOnlyScaleIsActive
    {
        get => _primaryAxis.GrowOnlyScaleIsActive;
        set => _primaryAxis.GrowOnlyScaleIsActive = value;
    }

    public void BindOffsetToParameter(IDeviceParameter parameter, float scaleFactor = 1f) =>
        _primaryAxis.BindOffsetToParameter(parameter, scaleFactor);

    public void BindRangeToParameters(IDeviceParameter minRangeParameter, IDeviceParameter maxRangeParameter,
        float scaleFactor = 1f) =>
        _primaryAxis.BindRangeToParameters(minRangeParameter, maxRangeParameter, scaleFactor);

    public void ApplyAutomaticAxisTickCustomization() => _primaryAxis.ApplyAutomaticAxisTickCustomization();

    public void ApplyManualAxisTickCustomization() => _primaryAxis.ApplyManualAxisTickCustomization();

    /// <summary>
    /// Also hides the library method, so an AxisX reference gets the library's ticks rather than
    /// the primary axis' ticks.
    /// </summary>
    public new double[] GetMajorTicks() => _primaryAxis.GetMajorTicks();

    /// <summary>
    /// The user range may leave either bound null, while code and auto-scale always pass both
    /// bounds. The Configured…ByUser and Configured…ByCode properties above read these sources
    /// back.
    /// </summary>
    public void SetRangeByUser(double? minRange, double? maxRange) => _primaryAxis.SetRangeByUser(minRange, maxRange);

    public void SetRangeByCode(double minRange, double maxRange) => _primaryAxis.SetRangeByCode(minRange, maxRange);

    public void SetRangeByAutoScale(double minRange, double maxRange) => _primaryAxis.SetRangeByAutoScale(minRange, maxRange);

    public void ResetRange() => _primaryAxis.ResetRange();

    /// <summary>
    /// The binding methods name members by string; the names are passed on unchecked to the primary
    /// axis.
    /// </summary>
    public void BindProperties(string selfPropertyName, INotifyPropertyChanged boundViewModel, string boundPropertyName,
        Func<object, object> converter = null) =>
        _primaryAxis.BindProperties(selfPropertyName, boundViewModel, boundPropertyName, converter);

    public void BindMethods(string selfMethodName, INotifyPropertyChanged boundViewModel, string boundMethodName,
        params object[] parameters) =>
        _primaryAxis.BindMethods(selfMethodName, boundViewModel, boundMethodName, parameters);

    public void BindMethodToProperty(string selfMethodName, INotifyPropertyChanged boundViewModel, string boundPropertyName,
        params object[] parameters) =>
        _primaryAxis.BindMethodToProperty(selfMethodName, boundViewModel, boundPropertyName, parameters);

    public void BindMethodToCollection(string selfMethodName, INotifyCollectionChanged boundCollection) =>
        _primaryAxis.BindMethodToCollection(selfMethodName, boundCollection);

    public void BindMethodToPropertyWithParameter(string selfMethodName, INotifyPropertyChanged boundViewModel,
        string boundPropertyName) =>
        _primaryAxis.BindMethodToPropertyWithParameter(selfMethodName, boundViewModel, boundPropertyName);

    /// <summary>
    /// Disposes the primary axis, which disposes this axis in turn.
    /// </summary>
    public override void Dispose()
    {
        if (_isDisposed)
        {
            return;
        }

        // The flag is set before the primary axis is disposed. If that disposal disposes this axis
        // in turn, the nested call stops at the guard and base.Dispose runs only once.
        _isDisposed = true;
        _primaryAxis.Dispose();
        base.Dispose();
    }
}
