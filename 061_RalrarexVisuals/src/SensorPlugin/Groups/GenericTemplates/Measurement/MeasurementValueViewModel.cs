using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Events;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Remote;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.Utils;
using System;
using System.Collections.Generic;

namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.Measurement;

/// <summary>
///   ViewModel responsible for showing a title including optional a numeric measurement from a
///   device model of type <see cref="IDeviceModel" />.
/// </summary>
public class MeasurementValueViewModel : Caliburn.Micro.Screen, IDisposable
{
    private readonly IDeviceModel _deviceModel;
    private readonly Dictionary<double, string> _invalidValues;
    private readonly INumericSignal _measurementSignal;
    private string _measurementValueText;
    private NumberFormat _numberFormat;
    private IRemoteSignalEnableParameter _remoteSignalEnableParameter;
    private string _title;
    private Unit _unit;
    /// <summary>
    /// NaN marks "no reading received yet" and selects the placeholder text in
    /// UpdateMeasurementText.
    /// </summary>
    private double _lastValue = double.NaN;

    /// <summary>
    ///   Initializes a new instance of the <see cref="MeasurementValueViewModel" /> class.
    /// </summary>
    /// <param name="deviceModel">The device model.</param>
    /// <param name="numericSignal"> The signal to show.</param>
    /// <param name="invalidValues"> A dictionary of special values are shown directly as strings.</param>
    public MeasurementValueViewModel(IDeviceModel deviceModel, INumericSignal numericSignal, Dictionary<double, string> invalidValues)
    {
        _deviceModel = deviceModel;
        _invalidValues = invalidValues;
        _measurementSignal = numericSignal;
        _measurementSignal.BaseSignalChanged += MeasurementSignal_BaseSignalChanged;
        _measurementSignal.Signaled += MeasurementSignal_Signaled;
        _measurementSignal.UnitChanged += MeasurementSignal_OnUnitChanged;

        // Title, unit and number format are read first so the initial text already uses the
        // signal's current unit and format.
        UpdatePropertiesFromSignal();
        // _lastValue is still NaN here, so the first text is "---" plus the unit until the first
        // Signaled event arrives.
        UpdateMeasurementText(_lastValue);

        // The parameter is looked up once at construction; a parameter added to the device later
        // is not picked up.
        if (DeviceHasRemoteSignal)
        {
            InitRemoteSignalEnableParameter();
        }
    }

    /// <summary>
    ///   Gets a value indicating whether the device has a remote signal enable parameter.
    /// </summary>
    private bool DeviceHasRemoteSignal
    {
        get { return _deviceModel.HasParameter<IRemoteSignalEnableParameter>(); }
    }

    /// <summary>
    ///   Gets a value indicating whether to show remote hint.
    /// </summary>
    public bool ShowRemoteHint
    {
        get
        {
            // Without a remote signal enable parameter the hint is never shown.
            return _remoteSignalEnableParameter?.IsEnabled() ?? false;
        }
    }

    /// <summary>Gets the measurement value text.</summary>
    public string MeasurementValueText
    {
        get { return this._measurementValueText; }
        private set { Set(ref this._measurementValueText, value); }
    }

    /// <summary>
    ///   Gets the title.
    /// </summary>
    public string Title
    {
        // The colon is appended on every read, so the stored title stays without it.
        get { return this._title + ":"; }
        private set { Set(ref this._title, value); }
    }

    /// <summary>
    ///   Disposes the object.
    /// </summary>
    public void Dispose()
    {
        _measurementSignal.BaseSignalChanged -= MeasurementSignal_BaseSignalChanged;
        _measurementSignal.Signaled -= MeasurementSignal_Signaled;
        _measurementSignal.UnitChanged -= MeasurementSignal_OnUnitChanged;
        // Uses the same check as the constructor; the field is only set when this was true then.
        if (DeviceHasRemoteSignal)
        {
            _remoteSignalEnableParameter.ValueChanged -= RemoteSignalEnableParameter_ValueChanged;
        }
    }

    /// <summary>
    ///   Initialize the remote signal enable parameter and add handler to parameter changed event.
    /// </summary>
    private void InitRemoteSignalEnableParameter()
    {
        _remoteSignalEnableParameter = _deviceModel.GetParameter<IRemoteSignalEnableParameter>();
        _remoteSignalEnableParameter.ValueChanged += RemoteSignalEnableParameter_ValueChanged;
    }

    private void RemoteSignalEnableParameter_ValueChanged(object sender, ValueChangedEventArgs<object> e)
    {
        NotifyOfPropertyChange(nameof(ShowRemoteHint));
    }

    /// <summary>
    ///   The signal changed event handler.
    /// </summary>
    /// <param name="sender">The sender object.</param>
    /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
    private void MeasurementSignal_BaseSignalChanged(object sender, EventArgs e)
    {
        UpdatePropertiesFromSignal();
        // Re-renders the last received value so a new title, unit or format shows without waiting
        // for the next sample.
        UpdateMeasurementText(_lastValue);
    }

    /// <summary>
    ///   Updates the properties from signal.
    /// </summary>
    private void UpdatePropertiesFromSignal()
    {
        Title = _measurementSignal.Title;
        _unit = _measurementSignal.Unit;
        _numberFormat = _measurementSignal.NumberFormat;
    }

    /// <summary>
    ///   The signaled event handler.
    /// </summary>
    /// <param name="sender">The sender object.</param>
    /// <param name="e">The <see cref="NumericSignaledEventArgs" /> instance containing the event data.</param>
    private void MeasurementSignal_Signaled(object sender, NumericSignaledEventArgs e)
    {
        _lastValue = e.ScaledValue;
        UpdateMeasurementText(_lastValue);
    }

    /// <summary>
    ///   Updates the measurement text.
    /// </summary>
    /// <param name="value"> The value.</param>
    private void UpdateMeasurementText(double value)
    {
        // NaN is tested before the lookup, so a NaN key in the special values dictionary is never
        // used.
        if (double.IsNaN(value))
        {
            MeasurementValueText = "--- " + _unit.GetDescription();
        }
        else if (_invalidValues.TryGetValue(value, out var msg))
        {
            MeasurementValueText = msg;
        }
        else
        {
            MeasurementValueText = value.ToNumberString(_numberFormat, 15) + " " + _unit.GetDescription();
        }
    }

    /// <summary>
    ///   Measurement signal's OnUnitChanged event handler to update the measurement text.
    /// </summary>
    private void MeasurementSignal_OnUnitChanged(object sender, UnitChangedEventArgs e)
    {
        // Same refresh as for a base signal change, because the unit text is part of the rendered
        // value.
        UpdatePropertiesFromSignal();
        UpdateMeasurementText(_lastValue);
    }
}
