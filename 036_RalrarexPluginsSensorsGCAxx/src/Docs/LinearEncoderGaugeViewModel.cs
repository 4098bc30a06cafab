/*
 * Feeds a linear-encoder gauge with the device's position and speed readings. Construction
 * subscribes to the position signal's samples, activity changes and number-format changes, and to
 * the speed signal's samples; Dispose removes those same four handlers. Each position sample
 * updates PositionValue and an AutoRangeCalculator, whose bound changes are copied into
 * MinPositionValue and MaxPositionValue for the gauge scale. PositionValue is reset to NaN, shown
 * as "---", at start and whenever the signal's activity or number format changes. This keeps a
 * stale reading from being shown in the wrong state or format.
 */
using System;
using System.ComponentModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Events;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Encoder;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Caliburn.Micro;

namespace Ralrarex.Plugins.Sensors.GCAxx.Docs
{
  public class LinearEncoderGaugeViewModel : Screen, IDeviceDocComponent, IDisposable
  {
    private readonly GCAxxDeviceModelBase _deviceModel;
    private double _intervalCount;
    private double _maxPositionValue;
    private double _minPositionValue;
    private AutoRangeCalculator _positionRangeCalc;
    private double _positionValue;
    private PositionValueSignal _positionValueSignal;
    private double _rpmValue;
    private SpeedValueSignal _speedValueSignal;

    public LinearEncoderGaugeViewModel(GCAxxDeviceModelBase deviceModel)
    {
      _deviceModel = deviceModel;
      Initialize();
    }

    public string PositionValueText
    {
      get { return GetValueAsString(PositionValue, _positionValueSignal?.NumberFormat); }
    }

    public double PositionValue
    {
      get { return _positionValue; }
      set
      {
        Set(ref _positionValue, value);
        // PositionValueText depends on PositionValue, so its change is raised explicitly.
        NotifyOfPropertyChange(() => PositionValueText);
      }
    }

    public double SpeedValue
    {
      get { return _rpmValue; }
      set { Set(ref _rpmValue, value); }
    }

    public double MinPositionValue
    {
      get { return _minPositionValue; }
      set { Set(ref _minPositionValue, value); }
    }

    public double MaxPositionValue
    {
      get { return _maxPositionValue; }
      set { Set(ref _maxPositionValue, value); }
    }

    public double IntervalCount
    {
      get { return _intervalCount; }
      set { Set(ref _intervalCount, value); }
    }

    public void Dispose()
    {
      _positionValueSignal.Signaled -= PositionValueSignal_Signaled;
      _speedValueSignal.Signaled -= SpeedValueSignal_Signaled;
      _positionValueSignal.IsActiveChanged -= PositionValueSignal_IsActiveChanged;
      _positionValueSignal.NumberFormatChanged -= PositionValueSignal_NumberFormatChanged;
    }

    private void Initialize()
    {
      _positionRangeCalc = new AutoRangeCalculator(x => 2);
      _positionRangeCalc.PropertyChanged += PositionRangeCalcOnPropertyChanged;
      _positionValueSignal = _deviceModel.GetSignal<PositionValueSignal>();
      _speedValueSignal = _deviceModel.GetSignal<SpeedValueSignal>();
      _positionValueSignal.IsActiveChanged += PositionValueSignal_IsActiveChanged;
      _positionValueSignal.Signaled += PositionValueSignal_Signaled;
      _positionValueSignal.NumberFormatChanged += PositionValueSignal_NumberFormatChanged;
      _speedValueSignal.Signaled += SpeedValueSignal_Signaled;
      PositionValue = double.NaN;
    }

    private void PositionValueSignal_IsActiveChanged(object sender, EventArgs e)
    {
      PositionValue = double.NaN;
    }

    private void PositionRangeCalcOnPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      // Only the Bounds notification is handled, and a missing lower or upper bound is shown as 0.
      if (e.PropertyName == "Bounds")
      {
        MinPositionValue = _positionRangeCalc.LowerBound ?? 0.0;
        MaxPositionValue = _positionRangeCalc.UpperBound ?? 0.0;
      }
    }

    private void PositionValueSignal_NumberFormatChanged(object sender, NumberFormatChangedEventArgs e)
    {
      PositionValue = double.NaN;
      // The text is raised again so the view re-reads it and picks up the new number format.
      NotifyOfPropertyChange(() => PositionValueText);
    }

    private void PositionValueSignal_Signaled(object sender, NumericSignaledEventArgs e)
    {
      PositionValue = e.ScaledValue;
      // Feeding the sample to the range calculator is what drives MinPositionValue and
      // MaxPositionValue, through its Bounds change notification.
      _positionRangeCalc.UpdateBounds(e.ScaledValue);
    }

    private void SpeedValueSignal_Signaled(object sender, NumericSignaledEventArgs e)
    {
      // Speed is passed through as scaled, with no range tracking or text formatting.
      SpeedValue = e.ScaledValue;
    }

    private string GetValueAsString(double value, NumberFormat? numberFormat)
    {
      // NaN yields "---". A missing number format falls back to integer, and a null result from
      // ToNumberString becomes an empty string.
      return double.IsNaN(value) ? "---" : value.ToNumberString(numberFormat ?? NumberFormat.Integer, 15) ?? "";
    }
  }
}
