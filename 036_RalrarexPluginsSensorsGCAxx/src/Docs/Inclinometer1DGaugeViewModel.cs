/*
 * Drives a one-axis inclinometer gauge from the device's longitudinal slope signal, chosen by a
 * SlopeLongitudinalSignalSelector. Whenever the selection changes, the view model drops the old
 * subscription, hooks the new signal and resets the reading to NaN. NaN is shown as "---" until
 * the next sample arrives. Each sample sets Value and a negated Rotation for the needle. Dispose
 * releases the selector and the signal subscription.
 */
using System;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Encoder;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.Utils;
using Caliburn.Micro;

namespace Ralrarex.Plugins.Sensors.GCAxx.Docs
{
  public class Inclinometer1DGaugeViewModel : Screen, IDeviceDocComponent, IDisposable
  {
    private readonly GCAxxDeviceModelBase _deviceModel;
    private double _rotation;
    private INumericSignal _slopeSignal;
    private bool _slopeSignalActive;
    private ISignalSelector<INumericSignal> _slopeSignalSelector;
    private double _value;


    public Inclinometer1DGaugeViewModel(GCAxxDeviceModelBase deviceModel)
    {
      _deviceModel = deviceModel;
      Initialize();
    }

    public string ValueText
    {
      // Formats with the signal's number format, falling back to integer format when there is no
      // signal or it has no format.
      get { return GetValueAsString(Value, _slopeSignal?.NumberFormat); }
    }

    public double Value
    {
      get { return _value; }
      set
      {
        Set(ref _value, value);
        // ValueText is derived from Value, so the view is told to re-read it on every set.
        NotifyOfPropertyChange(() => ValueText);
      }
    }

    public double Rotation
    {
      get { return _rotation; }
      set { Set(ref _rotation, value); }
    }

    public bool SlopeSignalActive
    {
      get { return _slopeSignalActive; }
      set { Set(ref _slopeSignalActive, value); }
    }

    public void Dispose()
    {
      _slopeSignalSelector.Dispose();
      _slopeSignal?.UnsubscribeSignaled(SlopeLongitudinalSignal_Signaled);
    }

    private void Initialize()
    {
      _slopeSignalSelector = new SlopeLongitudinalSignalSelector(_deviceModel);
      _slopeSignalSelector.SelectedSignalChanged += SlopeSignalSelector_SelectedSignalChanged;
      SubscribeToSlopeSignal();
    }

    private void SlopeSignalSelector_SelectedSignalChanged(object sender, EventArgs e)
    {
      SubscribeToSlopeSignal();
    }

    private void SubscribeToSlopeSignal()
    {
      // Unsubscribing the previous signal first keeps a handler from staying attached to a signal
      // that is no longer selected.
      _slopeSignal?.UnsubscribeSignaled(SlopeLongitudinalSignal_Signaled);
      _slopeSignal = _slopeSignalSelector.SelectedSignal.Signal;
      _slopeSignal?.SubscribeSignaled(SlopeLongitudinalSignal_Signaled);
      Value = double.NaN;
      // A null selection leaves no subscription, Value at NaN and SlopeSignalActive false.
      SlopeSignalActive = _slopeSignal != null;
    }

    private void SlopeLongitudinalSignal_Signaled(object sender, NumericSignaledEventArgs e)
    {
      // The scaled value keeps its fraction, so 2.7 stays 2.7 and -2.7 stays -2.7. Rotation is the
      // negated value, so the needle turns opposite to the reading's sign.
      Value = e.ScaledValue;
      Rotation = Value * -1;
    }

    private string GetValueAsString(double value, NumberFormat? numberFormat)
    {
      // NaN maps to "---", and a null result from ToNumberString becomes an empty string.
      return double.IsNaN(value) ? "---" : value.ToNumberString(numberFormat ?? NumberFormat.Integer, 15) ?? "";
    }
  }
}
